/*
 * Holds the string ids of outputs: short numeric strings for one group of built-in outputs and
 * braced GUID strings for the rest, grouped by kind.
 */
namespace SnagitCommonDotNet.Outputs
{
    public static class OutputIds
    {
        /// <summary>
        /// These are const, so their values are compiled into every assembly that uses them;
        /// changing one means rebuilding those assemblies too.
        /// </summary>
        public const string EmailId = "25231";
        public const string FtpId = "25232";
        public const string ProgramId = "25233";
        public const string ClipboardId = "25234";
        public const string FileId = "25235";
        public const string PrintId = "25239";

        /// <summary>
        /// GUID ids are plain braced strings whose letter case differs between entries, so an
        /// ordinal string match has to use each one exactly as written rather than a parsed Guid.
        /// </summary>
        public const string WordId = "{0BBFE402-CCA1-4f64-9322-13B66D841049}";
        public const string PowerpointId = "{25D005BF-FE63-4cce-AA25-CE952B1D9381}";
        public const string ExcelId = "{54050FBB-F2AE-404b-8BFD-7EE3EC784A52}";
        public const string Onenote2013Id = "{7E230376-4C82-4539-A828-CE1BB88A8F9F}";

        public const string ScreencastId = "{672CDBDB-0270-4eb9-83EC-216377522D21}";
        public const string CamtasiaId = "{293600C7-E7B6-4f06-9329-D8522A33C7E8}";
        public const string YoutubeId = "{841BFDCA-6A9A-4EBC-BC7E-194AA5DCE428}";
        public const string GoogleDriveId = "{94330D48-EB33-49BB-87F1-AD8C0352C010}";
        public const string OneDriveId = "{808B71EE-F742-4561-9EEA-B75D85DFF706}";
        public const string EvernoteId = "{96A3DC28-0C3E-4CB3-95C7-F751ABC27F5D}";
        public const string FacebookId = "{b8b1e86e-bbf8-4e45-a94e-423604c9b12c}";
        public const string TwitterId = "{2485098E-1ACB-4f7c-9D6D-F207A433AC60}";
        public const string RelayId = "{094AE5CB-62E5-4845-8ED6-617D9FE893DD}";
        public const string DropboxId = "{F7CA46A9-ACA5-45A6-967E-03FF5A282D01}";
        public const string SlackId = "{BFDBD8EA-0B06-4D4E-8A1B-86E4082D5166}";
        public const string BoxId = "{7A1E68F2-E5EA-41EC-B6C8-2507449513C4}";
    }
}
