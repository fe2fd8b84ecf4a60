/*
 * Holds the past share events shown in the share history window, read from and written to
 * ShareHistory.xml in a given directory with DataContractSerializer. Loading drops events that are
 * 90 days old or older, and a missing or unreadable file gives an empty list. Sorting replaces
 * ShareEvents with a newly ordered collection based on CurrentSortingType and SortAscending, and
 * choosing the current sort type again flips the direction. Removal changes only the list in
 * memory; SaveShareHistory must be called to persist it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows;
using System.Xml;
using SnagitCommonDotNet.Utilities;
using WPFCommonControls.ExtensionMethods;
using WPFCommonViewModel.ViewModel;
using WPFCommonViewModel.Command;

namespace SnagitCommonDotNet.ShareHistory
{
    public class ShareHistoryVm : ViewModelBase
    {
        #region Members

        private readonly string _shareHistoryXml;

        private ObservableCollection<ShareEvent> _shareEvents;
        private SortingType _currentSortingType;
        private bool _sortAscending;
        private RelayCommand<string> _copyLinkCommand;
        private RelayCommand<ShareEvent> _removeShareEventCommand;

        #endregion

        #region Constructors

        // ReSharper disable once NotNullMemberIsNotInitialized
        public ShareHistoryVm(string xmlDir)
        {
            // The fields are set directly, so no notification fires and no sort runs before
            // ShareEvents exists. The default order is newest first by date.
            _shareHistoryXml = Path.Combine(xmlDir, "ShareHistory.xml");
            _currentSortingType = SortingType.Date;
            _sortAscending = false;

            LoadShareHistory();

            SortShareHistory();
        }

        #endregion

        #region Public Functions

        /// <summary>
        /// The file is opened with FileShare.Read, so other readers can open it at the same time. A
        /// failed read leaves ShareEvents as it was, which is null on the first call and becomes an
        /// empty list below.
        /// </summary>
        public void LoadShareHistory()
        {
            if (File.Exists(_shareHistoryXml))
            {
                DataContractSerializer dcSerial = new DataContractSerializer(typeof(ObservableCollection<ShareEvent>));
                try
                {
                    using (Stream fileStream = File.Open(_shareHistoryXml, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        ShareEvents = dcSerial.ReadObject(fileStream) as ObservableCollection<ShareEvent>;
                    }
                }
                catch (Exception)
                {
                    // it's OK to lose the history if the file is corrupt or damaged.
                }
            }

            if (ShareEvents != null)
            {
                //  remove shares older than 90 days
                DateTime rightNow = DateTime.Now;
                TimeSpan ageThreshold = TimeSpan.FromDays(90);
                // Example: an event from 89 days ago stays, and one 90 days old or older is
                // dropped. Events with a future time have a negative age and stay.
                ShareEvents = ShareEvents.Where(x => (rightNow - x.EventTime) < ageThreshold).ToObservableCollection();
            }
            else
            {
                ShareEvents = new ObservableCollection<ShareEvent>();
            }
        }

        /// <summary>
        /// Overwrites the file, because FileMode.Create truncates it, with indented XML. Every
        /// error is swallowed, so callers get no sign that a save failed.
        /// </summary>
        public void SaveShareHistory()
        {
            try
            {
                XmlWriterSettings settings = new XmlWriterSettings
                {
                    Indent = true,
                    NewLineHandling = NewLineHandling.Entitize,
                    CloseOutput = true
                };

                Stream fileStream = null;

                try
                {
                    using (new FileUnhiderRehider(_shareHistoryXml))
                    {
                        fileStream = File.Open(_shareHistoryXml, FileMode.Create, FileAccess.Write);
                        DataContractSerializer dcSerial = new DataContractSerializer(typeof(ObservableCollection<ShareEvent>));
                        using (XmlWriter textWriter = XmlWriter.Create(fileStream, settings))
                        {
                            // the xmlWriter wants to dispose the stream when we are done
                            // and we don't want to dispose it twice
                            fileStream = null;

                            // write out the XML
                            dcSerial.WriteObject(textWriter, ShareEvents);
                        }
                    }
                }
                finally
                {
                    // The stream is disposed here only if the XmlWriter never took it over, for
                    // example when the serializer or XmlWriter.Create threw first.
                    fileStream?.Dispose();
                }
            }
            catch (Exception)
            {
                // intentionally eat errors
            }
        }

        /// <summary>
        /// Orders the current ShareEvents and assigns a new collection, so earlier removals are
        /// kept. The constructor calls it after loading, which leaves ShareEvents non-null. Names
        /// and destinations are ordered with the default string comparer.
        /// </summary>
        public void SortShareHistory()
        {
            switch (CurrentSortingType)
            {
                case SortingType.Date:
                    ShareEvents = SortAscending ? ShareEvents.OrderBy(x => x.EventTime).ToObservableCollection()
                                                : ShareEvents.OrderByDescending(x => x.EventTime).ToObservableCollection();
                    break;
                case SortingType.Name:
                    ShareEvents = SortAscending ? ShareEvents.OrderBy(x => x.DocumentTitle).ToObservableCollection()
                                                : ShareEvents.OrderByDescending(x => x.DocumentTitle).ToObservableCollection();
                    break;
                case SortingType.Destination:
                    ShareEvents = SortAscending ? ShareEvents.OrderBy(x => x.DestinationName).ToObservableCollection()
                                                : ShareEvents.OrderByDescending(x => x.DestinationName).ToObservableCollection();
                    break;
            }
        }

        #endregion

        #region Public Properties

        public ObservableCollection<ShareEvent> ShareEvents
        {
            get { return _shareEvents; }
            set { SetProperty(ref _shareEvents, value, nameof(ShareEvents)); }
        }

        public SortingType CurrentSortingType
        {
            get { return _currentSortingType; }
            // Choosing the current type again flips the direction; a new type starts descending.
            // Either way the list is sorted again. Example: Date descending, then Date gives
            // ascending, then Name gives Name descending.
            set
            {
                if (_currentSortingType == value)
                {
                    SortAscending = !SortAscending;
                }
                else
                {
                    _currentSortingType = value;
                    SortAscending = false;
                    OnPropertyChanged(nameof(CurrentSortingType));
                }

                SortShareHistory();
            }
        }

        public bool SortAscending
        {
            get { return _sortAscending; }
            set { SetProperty(ref _sortAscending, value, nameof(SortAscending)); }
        }

        /// <summary>
        /// CanExecute always returns true, so the command is never disabled.
        /// </summary>
        public RelayCommand<string> CopyLinkCommand => _copyLinkCommand ?? (_copyLinkCommand = new RelayCommand<string>(OnCopyLink, unused => { return true; }));

        private void OnCopyLink(string link)
        {
            Clipboard.SetText(link);
        }

        public RelayCommand<ShareEvent> RemoveShareEventCommand => _removeShareEventCommand ?? (_removeShareEventCommand = new RelayCommand<ShareEvent>(OnRemoveShareEvent, unused => { return true; }));

        /// <summary>
        /// The event is removed only in memory and is not written until SaveShareHistory runs. A
        /// later sort reads ShareEvents, so the removed event stays gone.
        /// </summary>
        private void OnRemoveShareEvent(ShareEvent shareEvent)
        {
            ShareEvents.Remove(shareEvent);
        }

        #endregion
    }
}
