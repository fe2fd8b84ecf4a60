/*
 * A view model for one combine-images template entry, filled by Json.NET through the attributes
 * that map JSON names onto its properties. Title picks a localized name: first from the template's
 * own Languages table, then from a shared Translations.json loaded once from the default templates
 * directory, and otherwise the English title. The product language is fixed once by the static
 * constructor from the current UI culture. ThumbnailSource rescales the stored GDI+ bitmap to a
 * fixed width and converts it to a WPF BitmapSource on every read. IsCompatible accepts only
 * versions in a fixed range.
 */
#region Using Directives

using EditorDotNet.Utils.JsonConverters;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using SnagitCommonDotNet.Localization;
using SnagitCommonDotNet.Utilities;
using static TechSmith.DependencyInjection.Dependency;
using TechSmith.Win32;
using WPFCommonViewModel.ViewModel;

#endregion

namespace EditorDotNet.CombineImages
{
   /// <summary>
   ///    The view model for combine images template entry.
   /// </summary>
   public class TemplateItemVm : ViewModelBase
   {
      #region Fields

      /// <summary>
      /// Both the fallback result of GetLanguage and the value that makes Title skip any
      /// translation lookup.
      /// </summary>
      private const string EnglishLanguage = "en";
      /// <summary>
      /// Target thumbnail width in pixels; the height is scaled to keep the aspect ratio.
      /// </summary>
      private const int ThumbnailWidth = 165;

      /// <summary>
      /// Untranslated title as read from "TemplateName", also used as the key into both translation
      /// tables.
      /// </summary>
      private string _enTitle;
      private string _category;
      private Bitmap _thumbnail;
      private Version _templateVersion;
      private string _templateFilePath;
      private bool _selected;

      /// <summary>
      /// Set once by the static constructor to "fr", "de" or "en".
      /// </summary>
      private static readonly string ProductLanguage;
      /// <summary>
      /// Null until GlobalTranslation first runs; the outer key is a language code, the inner one
      /// maps an English title to its translation.
      /// </summary>
      private static Dictionary<string, Dictionary<string, string>> _globalTranslation;
      #endregion

      #region Properties

      [JsonProperty( "TemplateName" )]
      public string Title
      {
         get
         {
            if ( ProductLanguage == EnglishLanguage )
            {
               return _enTitle;
            }

            // A template's own Languages table takes priority over the shared file.
            if ( Translations != null &&
                 Translations.TryGetValue( ProductLanguage, out var translations ) &&
                 translations.TryGetValue( _enTitle, out var translatedTitle ) )
            {
               return translatedTitle;
            }

            if ( GlobalTranslation.TryGetValue( ProductLanguage, out var globalTranslations ) &&
                 globalTranslations.TryGetValue( _enTitle, out var globalTranslatedTitle ) )
            {
               return globalTranslatedTitle;
            }

            // Reached when neither table has the title for this language.
            return _enTitle;
         }
         set
         {
            // Only the English title is stored; the getter translates it on each read.
            SetProperty( ref _enTitle, value );
         }
      }

      /// <summary>
      /// The getter is private, so only Title reads this table; its keys are a language code and
      /// then the English title.
      /// </summary>
      [JsonProperty( "Languages" )]
      public Dictionary<string, Dictionary<string, string>> Translations { private get; set; }

      [JsonConverter( typeof( TemplateCategoryStringLocalizationJsonConverter ) )]
      public string Category
      {
         get => _category;
         set => SetProperty( ref _category, value );
      }

      [JsonProperty( "DropZoneCount" )]
      public int NumberOfSupportedImages { get; set; }

      /// <summary>
      /// Write-only; views read the converted ThumbnailSource instead.
      /// </summary>
      [JsonConverter( typeof( BitmapConverter ) )]
      public Bitmap Thumbnail
      {
         set => SetProperty( ref _thumbnail, value );
      }

      [JsonProperty( "Version" )]
      public Version TemplateVersion
      {
         get => _templateVersion;
         set => SetProperty( ref _templateVersion, value );
      }

      [JsonIgnore]
      public BitmapSource ThumbnailSource
      {
         get
         {
            // A zero width would make the scale below divide by zero.
            if ( _thumbnail == null || _thumbnail.Width == 0 )
            {
               return null;
            }

            //Scale the thumbnail to the proper width.
            double scale = ( double )ThumbnailWidth / _thumbnail.Width;
            // Example: a 330×200 thumbnail gives scale 0.5 and height 100.
            int height = ( int )Math.Round( _thumbnail.Height * scale );

            BitmapSource returnBitmap = null;

            // A new bitmap is built on every get, so the result is never cached.
            using ( Bitmap scaledBitmap = new Bitmap( ThumbnailWidth, height ) )
            {
               using ( Graphics graphics = Graphics.FromImage( scaledBitmap ) )
               {
                  // High-quality smoothing, bicubic interpolation and pixel offset keep the
                  // downscaled preview sharp.
                  graphics.SmoothingMode = SmoothingMode.HighQuality;
                  graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                  graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
                  graphics.DrawImage( _thumbnail, new Rectangle( 0, 0, ThumbnailWidth, height ) );
               }

               // GetHbitmap creates a GDI handle the garbage collector does not free, so the
               // finally block deletes it even if conversion throws.
               IntPtr hBitmap = scaledBitmap.GetHbitmap();
               try
               {
                  returnBitmap = Imaging.CreateBitmapSourceFromHBitmap(
                     hBitmap,
                     IntPtr.Zero,
                     Int32Rect.Empty,
                     BitmapSizeOptions.FromEmptyOptions() );
               }
               finally
               {
                  GDI32.DeleteObject( hBitmap );
               }
            }

            return returnBitmap;
         }
      }

      /// <summary>
      /// Not read from JSON; the caller assigns it.
      /// </summary>
      [JsonIgnore]
      public string TemplateFilePath
      {
         get
         {
            return _templateFilePath;
         }
         set
         {
            SetProperty( ref _templateFilePath, value );
         }
      }

      [JsonIgnore]
      public bool IsLegacyTemplate { get; set; }

      /// <summary>
      /// Any failure, such as a missing file, bad JSON or a failed resolve, caches an empty
      /// dictionary, so Title falls back to English without retrying.
      /// </summary>
      private static Dictionary<string, Dictionary<string, string>> GlobalTranslation
      {
         get
         {
            if ( _globalTranslation == null )
            {
               try
               {
                  _globalTranslation = JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, string>>>(
                     File.ReadAllText( Path.Combine( DependencyContainer.Resolve<ISnagitPaths>().DefaultTemplatesDirectory, "Translations.json" ) )
                  );
               }
               catch
               {
                  _globalTranslation = new Dictionary<string, Dictionary<string, string>>();
               }
            }
            return _globalTranslation;
         }
      }

      public static Version MinCompatibleVersion => new Version( 0, 0 );

      public static Version MaxCompatibleVersion => new Version( 1, 1 );

      /// <summary>
      /// &amp;&amp; binds tighter than ||, so a null version counts as compatible and otherwise 0.0
      /// &lt;= version &lt; 1.1; for example, 1.0 passes and 1.1 fails.
      /// </summary>
      public bool IsCompatible => TemplateVersion == null || TemplateVersion >= MinCompatibleVersion && TemplateVersion < MaxCompatibleVersion;

      [JsonIgnore]
      public bool Selected
      {
         get => _selected;
         set => SetProperty( ref _selected, value );
      }

      /// <summary>
      /// Always null.
      /// </summary>
      public string ToolTip
      {
         get
         {
            return null;
         }
      }
      #endregion

      /// <summary>
      /// The language is read once per process, so later culture changes do not affect titles.
      /// </summary>
      static TemplateItemVm()
      {
         ProductLanguage = GetLanguage();
      }

      private static string GetLanguage()
      {
         var cultureRetriever = DependencyContainer.Resolve<ICultureRetriever>();
         // Only exact "fr-FR" and "de-DE" match; any other culture, such as "fr-CA", and a null
         // retriever or culture all give English.
         switch ( cultureRetriever?.GetCurrentAppUICulture()?.Name )
         {
            case "fr-FR":
               return "fr";
            case "de-DE":
               return "de";
            default:
               return EnglishLanguage;
         }
      }
   }
}
