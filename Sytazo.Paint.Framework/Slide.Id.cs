/*
 * Lets whoever creates a slide replace its generated Id through IIdDefinition, while the Id setter
 * stays private.
 */
using Sytazo.Documents;

namespace Sytazo.Paint.Framework
{
    public partial class Slide : IIdDefinition
    {
        void IIdDefinition.SetId(string id) => Id = id;
    }
}
