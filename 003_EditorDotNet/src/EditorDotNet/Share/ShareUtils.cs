using SnagitCommonDotNet.Outputs;

namespace EditorDotNet.Share
{
    internal static class ShareUtils
    {
        /// <summary>
        /// A share link can be made when there is an output for it and it takes what is shown: an image when editing
        /// an image, otherwise one of the kinds the current capture supports.
        /// </summary>
        public static bool CanShareLink(bool isEditingImage, OutputViewModel shareLinkOutput, DocumentShareType supportedShareTypes)
        {
            if (shareLinkOutput == null || shareLinkOutput == OutputViewModel.None)
            {
                return false;
            }

            var wanted = isEditingImage ? DocumentShareType.ImageShareType : supportedShareTypes;
            return wanted != DocumentShareType.NoShareType && (shareLinkOutput.ShareTypes & wanted) != 0;
        }
    }
}
