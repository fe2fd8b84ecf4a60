/*
 * Turns XLIFF XML text into the Xliff model. It reads the root element's default namespace,
 * requires an xliff root with a version, then walks the file, body and trans-unit elements and
 * copies attributes and text into TranslationData and CalloutTranslationData. Returns null on
 * blank input, a missing namespace or version, or any exception while parsing. Target states are
 * mapped from their attribute strings to the TargetState enum. Target inline markup is kept as a
 * string with namespace declarations removed.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace EditorDotNet.Translation
{
    public class XliffParser
    {
        public static Xliff DeserializeXliff(string xliffXml)
        {
            if (string.IsNullOrWhiteSpace(xliffXml))
            {
                return null;
            }

            try
            {
                var xliffDoc = XDocument.Parse(xliffXml);
                // Only a default xmlns attribute on the first root element is accepted; a document
                // without one yields null.
                var xmlns = xliffDoc.Elements().FirstOrDefault()?.Attribute("xmlns");
                if (xmlns == null)
                {
                    return null;
                }

                XNamespace ns = xmlns.Value;
                // The root must be named xliff in that namespace; otherwise xliffEl is null, the
                // version check fails, and null is returned.
                var xliffEl = xliffDoc.Element(ns + "xliff");
                var versionAttr = xliffEl?.Attribute("version");
                if (versionAttr == null)
                {
                    return null;
                }

                var xliff = new Xliff(versionAttr.Value);
                foreach (var fileEl in xliffEl.Elements(ns + "file"))
                {
                    var translationData = new TranslationData();
                    // Entries are added as they are created, so their order matches the file
                    // elements.
                    xliff.TranslationData.Add(translationData);

                    translationData.SourceLanguage = fileEl.Attribute("source-language")?.Value;
                    translationData.TargetLanguage = fileEl.Attribute("target-language")?.Value;
                    translationData.DataType = fileEl.Attribute("datatype")?.Value;
                    translationData.OriginalFilePath = fileEl.Attribute("original")?.Value;

                    // A file without a body still produces an entry, with an empty unit list.
                    var bodyEl = fileEl.Element(ns + "body");
                    if (bodyEl != null)
                    {
                        foreach (var transUnitEl in bodyEl.Elements(ns + "trans-unit"))
                        {
                            var calloutData = new CalloutTranslationData();
                            // Missing id or source attributes leave those properties null rather
                            // than skipping the unit.
                            translationData.CalloutTranslationData.Add(calloutData);

                            calloutData.Guid = transUnitEl.Attribute("id")?.Value;
                            calloutData.Source = transUnitEl.Element(ns + "source")?.Value;

                            var targetEl = transUnitEl.Element(ns + "target");
                            // Without a target element, Target and TargetWithInlineElements stay
                            // null.
                            if (targetEl != null)
                            {
                                // Value joins all descendant text and drops inline markup; the
                                // next lines keep the markup separately.
                                calloutData.Target = targetEl.Value;
                                calloutData.TargetState = TargetStateFromString(targetEl.Attribute("state")?.Value);
                                calloutData.TargetWithInlineElements = StringFromXElementSansXmlns(targetEl);
                            }
                        }
                    }
                }

                return xliff;
            }
            catch (Exception)
            {
            }

            // Reached only through the catch, for example when XDocument.Parse throws on malformed
            // XML.
            return null;
        }

        /// <summary>
        /// Maps state attribute strings to enum members, with hyphens turned into underscores and
        /// "new" mapped to new_. Null or unrecognized strings give unspecified.
        /// </summary>
        private static TargetState TargetStateFromString(string state)
        {
            switch(state)
            {
                case "final": return TargetState.final;
                case "needs-adaptation": return TargetState.needs_adaptation;
                case "needs-l10n": return TargetState.needs_l10n;
                case "needs-review-adaptation": return TargetState.needs_review_adaptation;
                case "needs-review-l10n": return TargetState.needs_review_l10n;
                case "needs-review-translation": return TargetState.needs_review_translation;
                case "needs-translation": return TargetState.needs_translation;
                case "new": return TargetState.new_;
                case "signed-off": return TargetState.signed_off;
                case "translated": return TargetState.translated;
            }

            return TargetState.unspecified;
        }

        private static string StringFromXElementSansXmlns(XElement elem)
        {
            // Joins the markup of each child node, text and elements, in document order. Child
            // elements serialized alone carry their own xmlns declaration.
            var result = elem.Nodes().Aggregate("", (a, node) => a += node.ToString());
            // Removes xmlns="..." declarations whose value has only lowercase letters, digits,
            // colons and dots, plus any spaces before them. For example, <g id="1"
            // xmlns="urn:a:b:1.2">x</g> becomes <g id="1">x</g>.
            var removeRegEx = new Regex(" *?xmlns=\"[a-z0-9:.]+?\" *?");
            return removeRegEx.Replace(result, "");
        }
    }
}
