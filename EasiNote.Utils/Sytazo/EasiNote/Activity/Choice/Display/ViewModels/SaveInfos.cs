using Sytazo.Storage;

namespace Sytazo.EasiNote.Activity.Choice.Display.ViewModels
{
    [SaveInfoContract("OptionItemViewModel")]
    public class ChoiceQuestionOptionViewModel : SaveInfo { }

    [SaveInfoContract("ChoiceQuestionViewModel")]
    public class ChoiceQuestionViewModel : SaveInfo { }
}
