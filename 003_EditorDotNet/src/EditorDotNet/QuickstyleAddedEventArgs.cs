/*
 * Gallery event data that also records whether the added quickstyle was inserted at the front or
 * appended at the end.
 */
namespace EditorDotNet
{
    public class QuickstyleAddedEventArgs : GalleryEventArgs
    {
        public QuickstyleAddedEventArgs(PaintPropertiesVm props, bool addedToFront ) 
            : base(props)
        {
            AddedToFront = addedToFront;
        }
        
        public bool AddedToFront { get; }
    }
}
