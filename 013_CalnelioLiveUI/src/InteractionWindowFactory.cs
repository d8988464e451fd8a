/*
 * Caches interaction windows per InteractionProvider, keyed by uid, so each provider sees only its
 * own windows. The outer map is concurrent, but each inner uid map is a plain Dictionary. A lookup
 * reuses an open cached window. Otherwise it creates one whose class and order number depend on
 * the user type, placed off-screen at the normal size. Closed windows are filtered from listings
 * and replaced on the next get, and a provider drops its entry when it is disposed.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Calnelio.Live.Api;

namespace Calnelio.Live.UI
{
    /// <summary>
    /// 连麦窗口简单工厂类
    /// </summary>
    public static class InteractionWindowFactory
    {
        /// <summary>
        /// 正在管理的连麦窗口
        /// 详细说明：需要对不同的画中画控制器进行区分，所以需要弄成二级结构，而不是单一的只有一个公共字典来进行缓存画中画窗口
        /// </summary>
        private static readonly ConcurrentDictionary<InteractionProvider, Dictionary<string, IInteractionWindow>>
            InteractiveWindowDictionary = new();

        /// <summary>
        /// 删除互动窗口管理器
        /// </summary>
        /// <param name="provider">管理器对象</param>
        public static void RemoveInteractiveProvider(InteractionProvider provider)
        {
            if (InteractiveWindowDictionary.TryRemove(provider, out Dictionary<string, IInteractionWindow>? window))
            {
                // Clearing the inner map only drops references and does not close the windows.
                // InteractionProvider.Dispose closes them before calling this.
                window?.Clear();
            }
        }
        /// <summary>
        /// 根据 id 获取一个窗口
        /// </summary>
        /// <param name="provider">管理器对象</param>
        /// <param name="id">uid</param>
        /// <param name="interactionWindow">互动窗口</param>
        /// <returns>创建或者取得的连麦窗口</returns>
        public static bool TryGetInteractiveWindow(InteractionProvider provider, string id,
            out IInteractionWindow interactionWindow)
        {
            Dictionary<string, IInteractionWindow> interactiveWindow =
                GetInteractiveWindowDictionary(provider);
            // A cached but closed window yields false, yet interactionWindow still holds that
            // closed instance on return.
            return interactiveWindow.TryGetValue(id, out interactionWindow) && interactionWindow is { IsClosed: false };
        }

        /// <summary>
        /// 根据 uid 获取一个窗口
        /// </summary>
        /// <param name="provider">管理器对象</param>
        /// <param name="id">uid</param>
        /// <param name="userType">用户类型 = 0 主讲人, 1 助教 ,2 学生</param>
        /// <returns>创建或者取得的连麦窗口</returns>
        public static IInteractionWindow GetInteractiveWindow(InteractionProvider provider, string id,
            InteractionUserType userType)
        {
            Dictionary<string, IInteractionWindow> interactiveWindow =
                GetInteractiveWindowDictionary(provider);
            if (interactiveWindow.TryGetValue(id, out IInteractionWindow interactionWindow) &&
                interactionWindow is { IsClosed: false })
            {
                return interactionWindow;
            }

            // A closed entry must be removed first because Dictionary.Add throws on an existing
            // key. Remove does nothing when the id is absent.
            interactiveWindow.Remove(id);

            // Closed windows stored under other ids stay in the map and still count when the next
            // audience order number is computed.
            interactionWindow = CreateInteractiveWindow(interactiveWindow, provider.TransformationService, id, userType);

            interactiveWindow.Add(id, interactionWindow);

            return interactionWindow;
        }

        /// <summary>
        /// 获取所有连麦窗口
        /// </summary>
        /// <param name="provider">管理器对象</param>
        /// <param name="isIncludeIgnoredWindows">是否包含已经被忽略的窗口，默认情况下为 false 即不包含通过 IgnoreWindow 的窗口</param>
        /// <returns>正在管理的连麦窗口</returns>
        public static IList<IInteractionWindow> GetAllInteractiveWindows(InteractionProvider provider,
            bool isIncludeIgnoredWindows = false)
        {
            // GetOrAdd creates an empty map for an unknown provider, so a call after
            // RemoveInteractiveProvider registers the provider again. Closed windows are filtered
            // out here in both modes.
            List<IInteractionWindow> interactionWindows = InteractiveWindowDictionary
                .GetOrAdd(provider, new Dictionary<string, IInteractionWindow>())
                .Values
                .Where(x => !x.IsClosed)
                .ToList();

            // 如果说只需要正常的抛出窗口就需要将 IsIgnore 等于 true 的窗口抛弃
            if (!isIncludeIgnoredWindows)
            {
                return interactionWindows.Where(x => !x.IsIgnore).ToList();
            }

            return interactionWindows;
        }

        /// <summary>
        /// 获取互动窗口字典
        /// </summary>
        /// <param name="provider">工厂类实例</param>
        /// <returns>窗口字典</returns>
        private static Dictionary<string, IInteractionWindow> GetInteractiveWindowDictionary(
            InteractionProvider provider)
        {
            return InteractiveWindowDictionary.GetOrAdd(provider, new Dictionary<string, IInteractionWindow>());
        }

        /// <summary>
        /// 创建新的连麦窗口
        /// </summary>
        /// <param name="interactiveWindows">已经缓存的连麦窗口列表</param>
        /// <param name="transformationService">当前教室的集联信息服务</param>
        /// <param name="id"></param>
        /// <param name="userType">用户类型 = 0 主讲人, 1 助教 ,2 学生</param>
        /// <returns></returns>
        private static IInteractionWindow CreateInteractiveWindow(
            IReadOnlyDictionary<string, IInteractionWindow> interactiveWindows, TransformationService transformationService,
            string id, InteractionUserType userType)
        {
            InteractionTransformWindow interactionWindow;
            switch (userType)
            {
                case InteractionUserType.Anchor:
                {
                    interactionWindow = new AnchorInteractionWindow(id, userType, transformationService) { OrderNumber = 0 };
                    break;
                }
                case InteractionUserType.TeacherAssistender:
                {
                    // Assistants also get an AnchorInteractionWindow. The only difference is the
                    // order number, 0 for an anchor and 1 for an assistant.
                    interactionWindow = new AnchorInteractionWindow(id, userType, transformationService) { OrderNumber = 1 };
                    break;
                }
                default:
                {
                    // Every other user type takes one more than the largest order number in the
                    // map. Example: existing 0, 1, 3 gives 4, and an empty map gives 1.
                    int maxOrder = interactiveWindows.Any() ? interactiveWindows.Values.Max(x => x.OrderNumber) : 0;
                    interactionWindow = new AudienceInteractionWindow(id, userType, transformationService) { OrderNumber = maxOrder + 1 };
                    break;
                }
            }

            // 默认放置窗口的位置在 (-高度,-宽度)
            interactionWindow.Top = -transformationService.NormalSize.Height;
            // A new window starts at negative coordinates equal to its normal size, which puts it
            // just above and to the left of the coordinate origin until layout positions it.
            interactionWindow.Left = -transformationService.NormalSize.Width;

            interactionWindow.Width = transformationService.NormalSize.Width;
            interactionWindow.Height = transformationService.NormalSize.Height;

            return interactionWindow;
        }
    }
}
