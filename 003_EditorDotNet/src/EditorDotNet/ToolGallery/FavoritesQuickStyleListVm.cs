using Newtonsoft.Json;

namespace EditorDotNet.ToolGallery
{
    /// <summary>The user's favourite tool styles as kept in Favorites.json.</summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class FavoritesQuickStyleListVm : QuickstyleListVm
    {
        /// <summary>The user added a favourite of their own (the shipped defaults are no longer the whole list).</summary>
        [JsonProperty]
        public bool CustomQsAdded { get; set; }

        /// <summary>0 in files written before the defaults were shipped; 1 since.</summary>
        [JsonProperty]
        public int SchemaVersion { get; set; }
    }
}
