/*
 * Gets the editor ready again after leaving display (presentation) mode. It switches the boards to
 * Edit mode, makes the edit window the main window and reloads the displaying model into the
 * editing board. It saves unsynced document changes locally, hides the display window and then
 * runs the collaboration, tab and training-entry checks. All state is read and changed through the
 * static EN and InternalApi entry points. When a model exists, moving to the displayed slide waits
 * until the load finishes; when no model exists, it happens at once.
 */
using System.Threading.Tasks;
using System.Windows;
using Sytazo.EasiNote.Account.Auth.Training;
using Sytazo.EasiNote.Business;
using Sytazo.EasiNote.Business.Api.Modes;
using Sytazo.EasiNote.Business.Collaborations;
using Sytazo.EasiNote.Business.Collaborations.Procedure.Opening;
using Sytazo.EasiNote.Business.CoursewareServer;
using Sytazo.EasiNote.Business.DuplexInstance;
using Sytazo.EasiNote.Business.LifeCycle.Shell;
using Sytazo.EasiNote.Business.Modes;
using Sytazo.Paint;
using Sytazo.Paint.Framework;
using Sytazo.Paint.ResourceStorage;

namespace Sytazo.EasiNote.Shell {
    internal class BackToEditHandler {
        // 就绪【放映态】
        public void ReadyEditWindow() {
            // The displaying board is put into Edit mode first, and only then is the edit window
            // made Application.Current.MainWindow.
            ENBoardModes.SwitchMode(EN.DisplayingBoardApi, ENModeEnum.Edit);
            Application.Current.MainWindow = InternalApi.UI.EditWindow;
        }

        // 就绪编辑内容
        public async Task ReadyEditingBoard(bool silent = false) {
            // UI 就绪
            if (EN.EditingBoardApi.CurrentSlideIndex < 0 &&
                EN.EditingBoardApi.SlideCount > 0) {
                // A negative index means no slide is current. Jumping to slide 0 only when
                // SlideCount is above zero avoids GoTo(0) on an empty board.
                EN.EditingBoardApi.Board.GoTo(0);
            }

            ENBoardModes.SwitchMode(EN.EditingBoardApi, ENModeEnum.Edit);

            // With no courseware opened, the board still switches to Edit mode but the edit window
            // is not shown here.
            if (!InternalApi.Storage.IsOpened) {
                return;
            }

            await WindowShowCloseHelper.ShowVisibly(InternalApi.UI.EditWindow, silent);
        }

        public void ReadyEditingStorage() {
            // The model the display side has open. Null means there is nothing to load into the
            // editing board.
            var model = InternalApi.Storage.DisplayingOriginalModel;
            if (model != null) {
                // Runs as async void, so the rest of this method goes on before loading has
                // finished; slide navigation runs once loading is done.
                LoadAndBuildModel(model);
            }

            // 未打开课件，只是从设置返回
            if (!InternalApi.Storage.IsOpened) {
                // This is the return-from-settings path, so only an event is reported and no save
                // is tried.
                EN.Collection.ReportEventImmediately("ReturnToEdit_Without_Opening_Courseware");
            }
            else {
                // 编辑本地变更尝试发起离线保存
                if (!string.IsNullOrWhiteSpace(EN.Document.DocumentId) &&
                    // 有本地变更
                    !InternalApi.Courseware.CourseweareStatusProvider.IsSynced &&
                    // 非从本地打开的
                    !InternalApi.Storage.IsOpenFromFile
                   ) {
                    // 不是协同进入放映模式
                    // 即使保存到云端失败也没关系
                    // 离线保存到本地是一次性操作，以防中途中断。
                    InternalApi.Courseware.SaveToLocal();
                    // The sync provider is told about the document's id and name only after the
                    // local save call.
                    CoursewareContentSyncProvider.Instance.NotifyUpdateCoursewareState(
                        EN.Document.DocumentId,
                        EN.Document.DocumentName,
                        true
                    );
                }
            }

            // When a model exists, LoadAndBuildModel calls GoToDisplayingSlide once the load is
            // done. Limiting this call to the null case keeps navigation from running twice or
            // before the load has finished.
            if (model == null) {
                GoToDisplayingSlide();
            }
        }

        private void GoToDisplayingSlide() {
            var index = EN.DisplayingBoardApi.CurrentSlideIndex;
            // Example: the display is on slide 5. With 8 editing slides, it goes to slide 5. With
            // 3 editing slides, 3 > 5 is false, so it falls back to slide 0.
            EN.EditingBoardApi.GoToSlide(EN.EditingBoardApi.SlideCount > index ? index : 0);
            EN.EditingBoardApi.Unselect();
            // The property editor is run with null right after the selection is cleared.
            InternalApi.PropertyEditor.Execute(null);
        }

        public async Task BackToEditUI() {
            // The display window is hidden before the collaboration handler is awaited.
            await WindowShowCloseHelper.ShowInvisibly(InternalApi.UI.DisplayWindow);


            // 协同课件
            await new CollaborationDocumentBackToEditHandler().OnBackToEdit();

            // The task is discarded, not awaited. BackToEditUI completes before the tab and exit
            // checks finish, and any exception they throw is not observed here.
            _ = AfterBackToEdit();
        }

        private async Task AfterBackToEdit() {
            // With no tab registered, all tab and exit handling is skipped, but the training check
            // at the end still runs.
            var tab = Composition.Container.Current.Get<IShellTabItem>();
            if (tab != null) {
                var available = tab.GetIsAvailable();
                if (available) {
                    var storageOpened = InternalApi.Storage.IsOpened;
                    if (storageOpened) {
                        tab.IsVisible = true;

                        // 熄屏时 shell 置顶教淘。
                        // 当从放映切换到编辑，恢复熄屏按钮无法响应，因为熄屏按钮应该绑定到教淘。
                        // 这里激活教淘可以让熄屏按钮重新绑定到教淘。
                        tab.IsActivityWhenCreated = true;
                    }
                    else {
                        // No courseware is open, so the tab is hidden and the empty shell exits.
                        tab.IsVisible = false;
                        await ShellFlowHelper.ExitWithHandlerEmptyShell(
                            "[AfterBackToEdit] 返回备课，但是没有打开任何课件。多标签被隐藏。"
                        );
                    }
                }
                else if (!InternalApi.Storage.IsOpened) {
                    // The tab is unavailable and nothing is opened, so the shell exits without
                    // touching the tab.
                    await ShellFlowHelper.ExitWithHandlerEmptyShell(
                        "[AfterBackToEdit] 返回备课，没有打开任何课件 & 多标签是不可用状态。"
                    );
                }
            }

            // This runs on every path that gets past the awaited exit calls.
            TrainingSchoolEntryFactory.Provider.CheckFeatureEntryConfigurationForce();
        }

        private async void LoadAndBuildModel(DocumentStorageModel model) {
            try {
                // Delta-sync state is cleared before the load and reset after it. The document id
                // is read before the await, so the reset pairs the model with the id seen at the
                // start.
                InternalApi.Storage.ClearDeltaSyncState();
                var modelId = EN.Document.DocumentId;
                // ConfigureAwait(true) resumes on the captured context, so the reset and slide
                // navigation run back on that context.
                await EN.EditingBoardApi.LoadAsync(model).ConfigureAwait(true);
                InternalApi.Storage.ResetDeltaSyncState(model, modelId);
                GoToDisplayingSlide();
            }
            catch (System.Exception ex) {
                // This method is async void, so an exception would otherwise go to the
                // synchronization context. Here it is reported instead, and slide navigation is
                // skipped.
                EN.CollectionEs.UnhandledReporter.ReportAsyncVoidException(ex, nameof(LoadAndBuildModel));
            }
        }
    }
}
