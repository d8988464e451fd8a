/*
 * Sets up PPTX-to-ENBX conversion after the user interface tasks. Serialization for courseware
 * render requests and responses is registered under one shared key, then the converter initializer
 * runs. In shell mode, a shape element creation rule is registered before that initializer. A
 * courseware render customer builder is also registered with the cooperation factory.
 */
using System.Threading.Tasks;

using Sytazo.Composition;
using Sytazo.EasiNote.Business.DuplexInstance.RemoteCooperation;
using Sytazo.EasiNote.Business.DuplexInstance.RemoteCooperation.Customer;
using Sytazo.EasiNote.Business.DuplexInstance.RemoteCooperation.Models;
using Sytazo.EasiNote.Business.PowerPoint.CoursewareRender;
using Sytazo.EasiNote.OfficeDocumentConverter.StartupTasks;
using Sytazo.EasiNote.Startup.Core;

namespace Sytazo.EasiNote.Tasks
{
    [StartupTask(Categories = StartupCategory.Extension | StartupCategory.PptxToEnbx,
        BeforeTasks = StartupTask.TaskNames_StartupCompleted, AfterTasks = TaskNames_UserInterface,
        CriticalLevel = StartupCriticalLevel.Exception)]
    public class PptxToEnbxStartup : StartupTask
    {
        protected override Task RunAsync(IStartupContext context)
        {
            if (EN.CommandOptions.IsShell)
            {
                PptxToEnbxInitializer.RegisterShapeElementCreateRule();
            }

            RemoteCooperationSerializationFactory
                .RegisterRequestSerialization<CoursewareRenderRequest>("PptxConvertCoursewareRender");
            RemoteCooperationSerializationFactory
                .RegisterResponseSerialization<CoursewareRenderResponse>("PptxConvertCoursewareRender");
            PptxToEnbxInitializer.Initializer();

            if (EN.CommandOptions.IsShell)
            {
                var customerBuilder = new CoursewareRenderCustomerBuilder();
                RemoteCooperationFactory.CustomerFactory.RegisterCooperationTaskManager(customerBuilder);
                // The container factory returns the same builder instance that was registered with
                // the cooperation factory, so both paths use one object.
                Container.Current.Set<CoursewareRenderCustomerBuilder>(() => customerBuilder);
            }

            return StartupTask.CompletedTask;
        }
    }
}
