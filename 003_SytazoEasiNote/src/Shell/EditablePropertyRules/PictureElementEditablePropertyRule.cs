/*
 * Builds the PictureStyle rule. The rule passes only when every selected object is a Picture and
 * none of them carries a saved node named LatexFormula. That node is looked up per picture Id
 * through the ElementSaveInfoUnknownPropertyDetector extension.
 */
using Sytazo.EasiNote.EditableProperty;
using Sytazo.Paint.Features.Elements.Images;
using System;
using System.Collections.Generic;
using System.Linq;
using Sytazo.EasiNote.Business;

namespace Sytazo.EasiNote.Shell.EditablePropertyRules
{
    class PictureElementEditablePropertyRule
    {
        public static EditablePropertyRule BuildRule()
        {
            return new EditablePropertyRule("PictureStyle", "PictureStyle")
            {
                Predicate = x =>
                {
                    if (!EditingPredicateUtil.IsAll<Picture>().Invoke(x))
                    {
                        return false;
                    }

                    // The Cast relies on the IsAll<Picture> check above. Null entries are dropped,
                    // and a null Objects makes the rule return false.
                    var pictures = x.Objects?
                          .Cast<Picture>()
                          .Where(p => p != null)
                          .ToList();
                    if (pictures == null)
                    {
                         return false;
                    }
                    return IsRealPicture(pictures);
                }
            };
        }

        private static bool IsRealPicture(IList<Picture> pictures)
        {
            return !pictures.Any(picture => IsOtherElementFallback(picture));
        }

        private static bool IsOtherElementFallback(Picture picture)
        {
            // The chain yields null when Extensions or the detector is missing, and null == true
            // is false, so such a picture counts as real. Only a detector whose IsExist returns
            // true marks the picture as a fallback.
            return picture.Extensions?.GetExtension<ElementSaveInfoUnknownPropertyDetector>()?.IsExist(picture.Id, node => string.Equals(node.Name, "LatexFormula", StringComparison.OrdinalIgnoreCase)) == true;
        }
    }
}
