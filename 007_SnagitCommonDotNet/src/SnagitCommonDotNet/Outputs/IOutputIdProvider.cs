/*
 * Exposes 21 read-only string properties, each holding the id of one output destination. No values
 * are fixed here; each implementation supplies its own.
 */
namespace SnagitCommonDotNet.Outputs
{
    public interface IOutputIdProvider
    {
        string EmailId { get; }
        string FtpId { get; }
        string ProgramId { get; }
        string ClipboardId { get; }
        string FileId { get; }
        string PrintId { get; }
        string WordId { get; }
        string PowerpointId { get; }
        string ExcelId { get; }
        string Onenote2013Id { get; }
        string ScreencastId { get; }
        string CamtasiaId { get; }
        string YoutubeId { get; }
        string GoogleDriveId { get; }
        string EvernoteId { get; }
        string FacebookId { get; }
        string TwitterId { get; }
        string RelayId { get; }
        string DropboxId { get; }
        string SlackId { get; }
        string BoxId { get; }

    }
}
