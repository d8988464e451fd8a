/*
 * Registers the storage setup for documents and paint elements: save info creators, the parsers
 * for each document format and version, the assemblies scanned for serializable types, and
 * elements that convert themselves to save info. SetupStorageParser fills a SaveInfoParserManager
 * with the current enbx XML parser and a deferred initializer for the enb parsers, then passes it
 * to EasiNoteDocumentStorage. SetupElementStorageParser reads
 * EasiNoteDocumentStorage.ParserManager.CurrentParser, the manager that SetupStorageParser hands
 * to SetupParser.
 */
using System.Reflection;
using Sytazo.EasiNote.Business;
using Sytazo.EasiNote.Business.BizDataCollection;
using Sytazo.EasiNote.Business.Compatibility;
using static Sytazo.EasiNote.Business.EasiNoteDocumentStorage;
using Sytazo.EasiNote.CoursewareLoaders;
using Sytazo.EasiNote.Foundation;
using Sytazo.Paint;
using Sytazo.Paint.Animation.Effects.Animations;
using Sytazo.Paint.Chart;
using Sytazo.Paint.Features.Elements.Shapes;
using Sytazo.Paint.FlashPlayer;
using Sytazo.Paint.Framework;
using Sytazo.Paint.Inks;
using Sytazo.Paint.Media;
using Sytazo.Paint.Remark;
using Sytazo.Paint.ResourceStorage;
using Sytazo.Paint.Table;
using Sytazo.Paint.UI;
using Sytazo.Storage;
using Sytazo.Windows.TextEditorPlus.Utils;
using Sytazo.EasiNote.Business.Storage.Helper;

namespace Sytazo.EasiNote.Tasks;


/// <summary>
/// 存储相关启动项目。
/// </summary>
internal sealed partial class StorageStartup
{
    /// <summary>
    /// 设置存储解析器。
    /// </summary>
    public static void SetupStorageParser()
    {
        //注册基础类型的 SaveInfoCreator。
        new SaveInfoLoaderExceptionReporter(nameof(StorageStartup))
            .Invoke(() =>
            {
                // The loop runs inside the reporter's Invoke, so an exception from any creator
                // registration goes through that reporter, tagged with the StorageStartup name.
                foreach ((var type, var attribute, var saveInfoCreator) in GetAllSaveInfo())
                {
                    SaveInfoManager.RegisterSaveInfoCreator(type, attribute, saveInfoCreator);
                }
            });


        //注册新版解析器
        var parserManager = new SaveInfoParserManager();


        // The enb parsers are added only when this initializer is invoked, so converter loading is
        // deferred; the closure captures parserManager, so they land in the same manager passed to
        // SetupParser.
        EasiNote3ParserInitializer.SetInitializer(() =>
        {
            //注册历史版本的解析器
            var converterManager = new SaveInfoConverterManager();
            converterManager.Load(BusinessAssembly);
            converterManager.Load(ExtensionsAssembly);
            var parser = new EasiNote3Parser(converterManager);
            // One parser instance serves both version strings, which differ only in the trailing
            // zeros.
            parserManager.AddParser("enb", "1.0.0.0", parser);
            parserManager.AddParser("enb", "1.0.0.00", parser);

            //json实验课件解析器
            parserManager.AddParser("enb", "2.0",
                    new JsonCompoundDocumentSaveInfoParser(SaveInfoManager, new LocalReferenceManager()));
        });


        // compound document.
        var currentParser = new XmlCompoundDocumentSaveInfoParser(SaveInfoManager, new LocalReferenceManager())
        {
            Interceptor = StorageModelReferenceResourceSearcher.Default
        };
        // The enbx 1.0 parser is the current parser, and its Interceptor is the reference resource
        // searcher.
        parserManager.AddCurrentParser("enbx", "1.0",currentParser);

        // This is called only after the current parser has been added to the manager.
        EasiNoteDocumentStorage.SetupParser(parserManager);

        // 注入给 SaveInfo 扩展方法 "SerializeToXXX" 使用的序列化方式。
        SaveInfoSerializeExtension.SetParser(new XmlCompoundDocumentSaveInfoParser(SaveInfoManager,
            new LocalReferenceManager(), new EasiNoteBusinessStorageLogger("SaveInfoSerializeExtension")));
    }

    /// <summary>
    /// 设置图纸存储相关内容。
    /// </summary>
    public static void SetupPaintStorage()
    {
        //加载序列化程序集
        SaveInfoProvider.Load(typeof(Element).Assembly);
        SaveInfoProvider.Load(typeof(ShapeElement).Assembly);
        SaveInfoProvider.Load(typeof(Ink).Assembly);
        SaveInfoProvider.Load(typeof(TableElement).Assembly);
        SaveInfoProvider.Load(typeof(Animation).Assembly);
        SaveInfoProvider.Load(typeof(Flash).Assembly);
        SaveInfoProvider.Load(typeof(Video).Assembly);
        SaveInfoProvider.Load(typeof(ChartElement).Assembly);
        SaveInfoProvider.Load(typeof(RemarkElement).Assembly);
        SaveInfoProvider.Load(typeof(UIContainer).Assembly);
        // Besides the paint assemblies found through a known type, the four application assemblies
        // from the properties below are loaded too.
        SaveInfoProvider.Load(ApiAssembly);
        SaveInfoProvider.Load(BusinessAssembly);
        SaveInfoProvider.Load(ExtensionsAssembly);
        SaveInfoProvider.Load(ActivityAssembly);

        // 能保存自身的元素：画板的文稿按这些类型保存和重建元素
        ElementStorage.Register<ChartElement, ChartSaveInfo>(element => element.GetSaveInfo(), (element, saveInfo) => element.SetSaveInfo(saveInfo));
        // Chart and remark elements map to their save info through their own GetSaveInfo and
        // SetSaveInfo pair.
        ElementStorage.Register<RemarkElement, RemarkSaveInfo>(element => element.GetSaveInfo(), (element, saveInfo) => element.SetSaveInfo(saveInfo));
    }

    /// <summary>
    /// Each property finds an assembly through a type declared in it.
    /// </summary>
    private static Assembly ExtensionsAssembly => typeof(Foundation.Extension).Assembly;
    private static Assembly BusinessAssembly => typeof(Business.Extension).Assembly;
    private static Assembly ApiAssembly => typeof(GlobalId).Assembly;
    private static Assembly ActivityAssembly => typeof(Activity.ActivityElement).Assembly;

    public static void SetupElementStorageParser()
    {
        // Text editing shares the manager's current parser instance instead of creating its own.
        TextContext.StorageParser = EasiNoteDocumentStorage.ParserManager.CurrentParser;
        // TableService gets a separate XML parser with IsRuntime set and its own logger name.
        TableService.SaveInfoParser = new XmlCompoundDocumentSaveInfoParser(SaveInfoManager, new LocalReferenceManager(), new EasiNoteBusinessStorageLogger("TableService")) { IsRuntime = true };
    }
}
