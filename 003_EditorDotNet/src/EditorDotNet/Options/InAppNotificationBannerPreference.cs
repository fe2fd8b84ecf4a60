/*
 * Banner content levels, each adding to the one before it: none, tips, and tips with promotions.
 */
namespace EditorDotNet.Options
{
  public enum InAppNotificationBannerPreference
  {
    ShowNone,
    ShowTips,
    ShowTipsAndPromotions
  }
}
