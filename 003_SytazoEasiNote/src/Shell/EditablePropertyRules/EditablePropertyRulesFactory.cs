/*
 * Registers the rules that decide which property panels the editor shows. Each rule pairs a panel
 * key with a Predicate over the event's Objects. Most predicates test that the selection is empty,
 * or that every selected object is of one element kind. A few also consult the current slide, the
 * active editor tab or the board's drawing mode. Some rules set a MutexKey naming another panel
 * key. Rules only take effect once RegisterRules has passed them to
 * EN.PropertyEditor.RegisterRule.
 */
using Sytazo.EasiNote.Activity;
using Sytazo.EasiNote.Business;
using Sytazo.EasiNote.EditableProperty;
using static Sytazo.EasiNote.EN;
using Sytazo.EasiNote.Extensions.Subject;
using Sytazo.Paint.Features.Elements.Geometry3D;
using Sytazo.Paint.Features.Elements.Images;
using Sytazo.Paint.Features.Elements.Shapes;
using Sytazo.Paint.Framework;
using System.Linq;
using Sytazo.Paint.Table;
using Sytazo.Paint.Chart;
using Sytazo.Paint;

namespace Sytazo.EasiNote.Shell.EditablePropertyRules
{
    static class EditablePropertyRulesFactory
    {
        /// <summary>
        /// ActivityPropertyPanel is registered twice: first for an empty selection on a slide
        /// containing an activity, and later for a selection made only of ActivityElement objects.
        /// </summary>
        internal static void RegisterRules()
        {
            /*
             * 苏科版活动PPT, 并且当前页面含有苏科版活动PPPT元素
             */
            RegisterRule(new EditablePropertyRule("ActivityPropertyPanel", "ActivityPropertyPanel")
            {
                Predicate = e =>
                (e.Objects == null || !e.Objects.Any()) && 
                EditingBoardApi.CurrentSlide.ContainsActivity(),
                MutexKey = "DocumentProperty"
            });

            /*
            * 在线活动
            */
            RegisterRule(new EditablePropertyRule("OnlineActivityPropertyPanel", "OnlineActivityPropertyPanel")
            {
                Predicate = e =>
                (e.Objects == null || !e.Objects.Any()) &&
                EditingBoardApi.CurrentSlide.Elements.Any(x => x is OnlineActivityElement),
                MutexKey = "DocumentProperty"
            });

            /*
             * 未选中对象，并且不在自由绘制几何图形模式
             */
            RegisterRule(new EditablePropertyRule("DocumentProperty", "DocumentProperty")
            {
                Predicate = e =>
                (e.Objects == null || !e.Objects.Any()) && 
                !IsInGeometryDrawFreelyMode()
            });

            // Passes regardless of selection whenever the free geometry drawing mode is active.
            // DocumentProperty uses the same check negated, so for an empty selection exactly one
            // of the two passes.
            RegisterRule(new EditablePropertyRule("GeometryDrawFreelySetting", "GeometryDrawFreelySetting")
            {
                Predicate = e => IsInGeometryDrawFreelyMode()
            });

            // Needs a non-empty selection in which every object is an Element flagged font-style
            // visible and not basic. One shape whose ShapeBase cannot hold text fails the All
            // check, so it hides the panel for the whole selection.
            RegisterRule(new EditablePropertyRule("FontStyle", "FontStyle")
            {
                Predicate = e => e.Objects != null && e.Objects.Any() &&
                e.Objects.All(o =>
                {
                    if ((o is ShapeElement shape) && !shape.ShapeBase.IsContainText)
                    {
                        return false;
                    }
                    return o is Element e2 && SpecialElement.GetIsFontStyleVisible(e2) && !SpecialElement.GetIsFontStyleBasic(e2);
                })
            });

            // Mirrors FontStyle but requires the basic flag. For any non-empty selection at most
            // one of FontStyle and FontStyleBasic can pass.
            RegisterRule(new EditablePropertyRule("FontStyleBasic", "FontStyleBasic")
            {
                Predicate = e => e.Objects != null && e.Objects.Any() &&
                e.Objects.All(o =>
                {
                    if ((o is ShapeElement shape) && !shape.ShapeBase.IsContainText)
                    {
                        return false;
                    }
                    return o is Element e2 && SpecialElement.GetIsFontStyleVisible(e2) && SpecialElement.GetIsFontStyleBasic(e2);
                })
            });


            /*
             * 图片样式显示 剥离出去，便于单元测试
             */
            RegisterRule(PictureElementEditablePropertyRule.BuildRule());

            RegisterRule(new EditablePropertyRule("ShapeElementSetting", "ShapeElementSetting")
            {
                Predicate = EditingPredicateUtil.IsAll<ShapeElement>()
            });

            /*
             * Tables
             */
            RegisterRule(new EditablePropertyRule("TableSetting", "TableSetting")
            {
                Predicate = EditingPredicateUtil.IsAll<TableElement>()
            });

            /*
             * Charts
             */
            RegisterRule(new EditablePropertyRule("ChartSetting", "ChartSetting")
            {
                Predicate = EditingPredicateUtil.IsAll<ChartElement>()
            });

            /*
             * 3d图像
             */
            RegisterRule(new EditablePropertyRule("Geometry3DProperty", "Geometry3DProperty")
            {
                Predicate = EditingPredicateUtil.IsAll<Geometry3DElement>()
            });

            /*
             * 排列设置显示
             */
            RegisterRule(new EditablePropertyRule("ArrangeSetting", "ArrangeSetting")
            {
                Predicate = e => e.Objects != null && e.Objects.Any() &&
                              e.Objects.All(o => o is Element e2 && SpecialElement.GetIsArrangeSettingVisible(e2))
            });

            /*
             * 幻灯动画显示
             */
            RegisterRule(new EditablePropertyRule("SlideTransitionPanel", "SlideTransitionPanel")
            {
                Predicate = e =>
                {
                    // With nothing selected, the panel shows only when the SlideTransition tab is
                    // active. Example: an empty selection on another tab enters this branch and
                    // returns false. With a selection, it shows only on that tab, and only if
                    // every selected Element is flagged always-slide-animation-visible.
                    if ((e.Objects != null && e.Objects.Any()) || PropertyEditor.ActivateTab != ActivateEditorTabs.SlideTransition)
                    {
                        if (e.Objects != null && e.Objects.Any() && e.Objects.All(o => o is Element e2 && SpecialElement.GetIsAlwaysSlideAnimationVisible(e2)))
                        {
                            return PropertyEditor.ActivateTab == ActivateEditorTabs.SlideTransition;
                        }

                        return false;
                    }
                    return true;
                }
            });

            /*
             * 对象动画显示
             */
            RegisterRule(new EditablePropertyRule("ElementAnimationProperty", "ElementAnimationProperty")
            {
                Predicate = e =>
                {
                    // Requires a non-empty selection of Elements that are all flagged
                    // element-animation visible, and the SlideTransition tab must be active. An
                    // empty or mixed selection returns false.
                    if (e.Objects != null && e.Objects.Any())
                    {
                        if (e.Objects.All(o => o is Element e2 && SpecialElement.GetIsElementAnimationVisible(e2)))
                        {
                            return PropertyEditor.ActivateTab == ActivateEditorTabs.SlideTransition;
                        }
                    }
                    return false;
                }
            });

            /*
             * 对象动画index排序显示相关排列
             */
            RegisterRule(new EditablePropertyRule("AnimationOrder", "AnimationOrder")
            {
                Predicate = e => PropertyEditor.ActivateTab == ActivateEditorTabs.SlideTransition
            });

            /*
             * 苏科版活动PPT
             */
            RegisterRule(new EditablePropertyRule("ActivityPropertyPanel", "ActivityPropertyPanel")
            {
                Predicate = e =>
                {
                    // Selection-based variant: every selected object must be an ActivityElement,
                    // and the current slide must also report that it contains an activity.
                    if (e.Objects != null && e.Objects.Any())
                    {
                        if (e.Objects.All(o => o is ActivityElement))
                        {
                            return EditingBoardApi.CurrentSlide.ContainsActivity();
                        }
                    }

                    return false;
                }
            });

            RegisterRule(new EditablePropertyRule("MediaStyle", "MediaStyle")
            {
                Predicate = EditingPredicateUtil.IsAll<IMedia>()
            });

            /*
             * 横线本设置
             */
            RegisterRule(new EditablePropertyRule("RuledPaperSetting", "RuledPaperSetting")
            {
                Predicate = EditingPredicateUtil.IsAll<RuledPaper>()
            });

            RegisterRule(new EditablePropertyRule("PinyinSetting", "PinyinSetting")
            {
                Predicate = EditingPredicateUtil.IsAll<PinyinCard>()
            });

            // The key is used as spelled. MutexKey links this formula panel to the FontStyle key.
            RegisterRule(new EditablePropertyRule("FromulaSetting", "FromulaSetting")
            {
                Predicate = EditingPredicateUtil.IsAll<ScienceFormulaElement>(),
                MutexKey = "FontStyle"
            });
        }

        /// <summary>
        /// 注册PropertyEditorProvider设置属性规则
        /// </summary>
        /// <param name="propertyRule"></param>
        private static void RegisterRule(EditablePropertyRule propertyRule)
        {
            EN.PropertyEditor.RegisterRule(propertyRule);
        }

        /// <summary>
        /// 当前是否处于自由绘制几何图形模式
        /// </summary>
        internal static bool IsInGeometryDrawFreelyMode()
        {
            // Returns true only when the current mode is a OneTimeMode whose inner mode implements
            // IGeometryDrawFreelyMode and reports IsEnabled. Any other mode gives false, including
            // a geometry mode that is not wrapped in a OneTimeMode.
            if (CurrentBoardApi.CurrentMode is OneTimeMode oneTimeMode
                && oneTimeMode.InnerMode is IGeometryDrawFreelyMode geometryMode)
            {
                return geometryMode.IsEnabled;
            }
            return false;
        }
    }
}
