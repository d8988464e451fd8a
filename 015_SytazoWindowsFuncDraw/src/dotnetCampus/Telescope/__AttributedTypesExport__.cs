/*
 * Lists the save-info types that carry a SaveInfoContractAttribute, for lookup through the
 * ICompileTimeAttributedTypesExporter interface. The shown entries cover eight types. Each pairs
 * the type with an attribute whose contract name equals the class name, and with a factory lambda
 * that calls the type's parameterless constructor. A caller can map a stored contract name to a
 * new instance without reflection scanning.
 */
using Sytazo.Storage;
namespace dotnetCampus.Telescope
{
    public class __AttributedTypesExport__ : ICompileTimeAttributedTypesExporter<object, SaveInfoContractAttribute>
    {
        AttributedTypeMetadata<object, SaveInfoContractAttribute>[] ICompileTimeAttributedTypesExporter<object, SaveInfoContractAttribute>.ExportAttributeTypes()
        {
            // A new array is built on every call. Adding a save-info type means adding one
            // matching entry here, or its contract name will not be found through this list.
            return new AttributedTypeMetadata<object, SaveInfoContractAttribute>[]
            {
                new AttributedTypeMetadata<object, SaveInfoContractAttribute>(typeof(Sytazo.Windows.FuncDraw.ErCiFuncSaveInfo), new Sytazo.Storage.SaveInfoContractAttribute("ErCiFuncSaveInfo"), () => new Sytazo.Windows.FuncDraw.ErCiFuncSaveInfo()), new AttributedTypeMetadata<object, SaveInfoContractAttribute>(typeof(Sytazo.Windows.FuncDraw.FanBiLiSaveInfo), new Sytazo.Storage.SaveInfoContractAttribute("FanBiLiSaveInfo"), () => new Sytazo.Windows.FuncDraw.FanBiLiSaveInfo()), new AttributedTypeMetadata<object, SaveInfoContractAttribute>(typeof(Sytazo.Windows.FuncDraw.FuncMeshSaveInfo), new Sytazo.Storage.SaveInfoContractAttribute("FuncMeshSaveInfo"), () => new Sytazo.Windows.FuncDraw.FuncMeshSaveInfo()), new AttributedTypeMetadata<object, SaveInfoContractAttribute>(typeof(Sytazo.Windows.FuncDraw.FuncSaveInfo), new Sytazo.Storage.SaveInfoContractAttribute("FuncSaveInfo"), () => new Sytazo.Windows.FuncDraw.FuncSaveInfo()), new AttributedTypeMetadata<object, SaveInfoContractAttribute>(typeof(Sytazo.Windows.FuncDraw.FuncViewerSaveInfo), new Sytazo.Storage.SaveInfoContractAttribute("FuncViewerSaveInfo"), () => new Sytazo.Windows.FuncDraw.FuncViewerSaveInfo()), new AttributedTypeMetadata<object, SaveInfoContractAttribute>(typeof(Sytazo.Windows.FuncDraw.NormalFuncSaveInfo), new Sytazo.Storage.SaveInfoContractAttribute("NormalFuncSaveInfo"), () => new Sytazo.Windows.FuncDraw.NormalFuncSaveInfo()), new AttributedTypeMetadata<object, SaveInfoContractAttribute>(typeof(Sytazo.Windows.FuncDraw.SanJiaoFuncSaveInfo), new Sytazo.Storage.SaveInfoContractAttribute("SanJiaoFuncSaveInfo"), () => new Sytazo.Windows.FuncDraw.SanJiaoFuncSaveInfo()), new AttributedTypeMetadata<object, SaveInfoContractAttribute>(typeof(Sytazo.Windows.FuncDraw.YiCiFuncSaveInfo), new Sytazo.Storage.SaveInfoContractAttribute("YiCiFuncSaveInfo"), () => new Sytazo.Windows.FuncDraw.YiCiFuncSaveInfo()),
            };
        }
    }
}
