/*
 * Plain data holder pairing a step number label with its text.
 */
namespace EditorDotNet.Onboarding
{
    public class TranslationStepVm
    { 
        public string Number { get; set; }
        public string Text { get; set; }
    }
}
