using System.Text.RegularExpressions;
using Pro.Model.Baidu;
using Pro.Model.Common;
using Pro.Model.Enum;

namespace Pro.Bll.Baidu
{
    /// <summary>
    /// 外链
    /// </summary>
    public partial class BSublink
    {
        /// <summary>
        /// Builds each selected field from original plus wordEditorHelper.TargetValue, placed
        /// according to wordEditorHelper.Index, and stores it in edited. Every field starts from
        /// original rather than from edited, so a field listed twice in fields gets the same result
        /// twice instead of a doubled insertion. Fields not named in fields are left as edited
        /// already holds them. Returns true if at least one selected field now differs from its
        /// original value by ordinal string comparison; an empty fields array returns false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static bool InsertText(ref MSublink edited, MSublink original, ESublink[] fields, WordEditorHelper<ESublink> wordEditorHelper)
        {
            // Set by any field that ends up different and never cleared, so a single changed field
            // is enough for a true result.
            var changed = false;
            foreach (var field in fields)
            {
                switch (field)
                {
                    case ESublink.Description1:
                        // If Index is none of the three insert positions, Description1 is not
                        // assigned here, and the check below compares whatever edited already
                        // held.
                        switch (wordEditorHelper.Index)
                        {
                            case InsertIndex.PrefixInsert:
                                edited.Description1 = wordEditorHelper.TargetValue + original.Description1;
                                break;
                            case InsertIndex.AfterInsert:
                                edited.Description1 = original.Description1 + wordEditorHelper.TargetValue;
                                break;
                            case InsertIndex.PrefixAndSuffixInsert:
                                edited.Description1 = wordEditorHelper.TargetValue + original.Description1 +
                                                 wordEditorHelper.TargetValue;
                                break;
                        }
                        // Both continue and break move on to the next field; the only difference
                        // is whether changed gets set. A null original value concatenates as
                        // empty, so PrefixInsert of "ab" gives "ab", which counts as changed.
                        if (edited.Description1.Equals(original.Description1)) continue;
                        changed = true;
                        break;
                    case ESublink.DescriptionUrl1:
                        var host1 = original.DescriptionUrl1;
                        var scheme1 = string.Empty;
                        if (original.DescriptionUrl1.StartsWith("http://"))
                        {
                            scheme1 = "http://";
                            host1 = original.DescriptionUrl1.Substring(scheme1.Length);
                        }
                        if (original.DescriptionUrl1.StartsWith("https://"))
                        {
                            scheme1 = "https://";
                            host1 = original.DescriptionUrl1.Substring(scheme1.Length);
                        }
                        switch (wordEditorHelper.Index)
                        {
                            case InsertIndex.PrefixInsert:
                                host1 = wordEditorHelper.TargetValue + host1;
                                break;
                            case InsertIndex.AfterInsert:
                                host1 = host1 + wordEditorHelper.TargetValue;
                                break;
                            case InsertIndex.PrefixAndSuffixInsert:
                                host1 = wordEditorHelper.TargetValue + host1 +
                                                 wordEditorHelper.TargetValue;
                                break;
                        }
                        edited.DescriptionUrl1 = scheme1 + host1;
                        if (!edited.DescriptionUrl1.StartsWith("http://") && !edited.DescriptionUrl1.StartsWith("https://"))
                        {
                            edited.DescriptionUrl1 = "http://" + edited.DescriptionUrl1;
                        }
                        if (edited.DescriptionUrl1.Equals(original.DescriptionUrl1)) continue;
                        changed = true;
                        break;
                    case ESublink.Description2:
                        // Description2 through Description5 repeat the Description1 placement on
                        // their own fields, so a change to the insert rules has to be made in all
                        // five blocks.
                        switch (wordEditorHelper.Index)
                        {
                            case InsertIndex.PrefixInsert:
                                edited.Description2 = wordEditorHelper.TargetValue + original.Description2;
                                break;
                            case InsertIndex.AfterInsert:
                                edited.Description2 = original.Description2 + wordEditorHelper.TargetValue;
                                break;
                            case InsertIndex.PrefixAndSuffixInsert:
                                edited.Description2 = wordEditorHelper.TargetValue + original.Description2 +
                                                 wordEditorHelper.TargetValue;
                                break;
                        }
                        if (edited.Description2.Equals(original.Description2)) continue;
                        changed = true;
                        break;
                    case ESublink.DescriptionUrl2:
                        var host2 = original.DescriptionUrl2;
                        var scheme2 = string.Empty;
                        if (original.DescriptionUrl2.StartsWith("http://"))
                        {
                            scheme2 = "http://";
                            host2 = original.DescriptionUrl2.Substring(scheme2.Length);
                        }
                        if (original.DescriptionUrl2.StartsWith("https://"))
                        {
                            scheme2 = "https://";
                            host2 = original.DescriptionUrl2.Substring(scheme2.Length);
                        }
                        switch (wordEditorHelper.Index)
                        {
                            case InsertIndex.PrefixInsert:
                                host2 = wordEditorHelper.TargetValue + host2;
                                break;
                            case InsertIndex.AfterInsert:
                                host2 = host2 + wordEditorHelper.TargetValue;
                                break;
                            case InsertIndex.PrefixAndSuffixInsert:
                                host2 = wordEditorHelper.TargetValue + host2 +
                                                 wordEditorHelper.TargetValue;
                                break;
                        }
                        edited.DescriptionUrl2 = scheme2 + host2;
                        if (!edited.DescriptionUrl2.StartsWith("http://") && !edited.DescriptionUrl2.StartsWith("https://"))
                        {
                            edited.DescriptionUrl2 = "http://" + edited.DescriptionUrl2;
                        }
                        if (edited.DescriptionUrl2.Equals(original.DescriptionUrl2)) continue;
                        changed = true;
                        break;
                    case ESublink.Description3:
                        switch (wordEditorHelper.Index)
                        {
                            case InsertIndex.PrefixInsert:
                                edited.Description3 = wordEditorHelper.TargetValue + original.Description3;
                                break;
                            case InsertIndex.AfterInsert:
                                edited.Description3 = original.Description3 + wordEditorHelper.TargetValue;
                                break;
                            case InsertIndex.PrefixAndSuffixInsert:
                                edited.Description3 = wordEditorHelper.TargetValue + original.Description3 +
                                                 wordEditorHelper.TargetValue;
                                break;
                        }
                        if (edited.Description3.Equals(original.Description3)) continue;
                        changed = true;
                        break;
                    case ESublink.DescriptionUrl3:
                        // The third URL follows the same split, insert and default-scheme steps as
                        // the first two.
                        var host3 = original.DescriptionUrl3;
                        var scheme3 = string.Empty;
                        if (original.DescriptionUrl3.StartsWith("http://"))
                        {
                            scheme3 = "http://";
                            host3 = original.DescriptionUrl3.Substring(scheme3.Length);
                        }
                        if (original.DescriptionUrl3.StartsWith("https://"))
                        {
                            scheme3 = "https://";
                            host3 = original.DescriptionUrl3.Substring(scheme3.Length);
                        }
                        switch (wordEditorHelper.Index)
                        {
                            case InsertIndex.PrefixInsert:
                                host3 = wordEditorHelper.TargetValue + host3;
                                break;
                            case InsertIndex.AfterInsert:
                                host3 = host3 + wordEditorHelper.TargetValue;
                                break;
                            case InsertIndex.PrefixAndSuffixInsert:
                                host3 = wordEditorHelper.TargetValue + host3 +
                                                 wordEditorHelper.TargetValue;
                                break;
                        }
                        edited.DescriptionUrl3 = scheme3 + host3;
                        if (!edited.DescriptionUrl3.StartsWith("http://") && !edited.DescriptionUrl3.StartsWith("https://"))
                        {
                            edited.DescriptionUrl3 = "http://" + edited.DescriptionUrl3;
                        }
                        if (edited.DescriptionUrl3.Equals(original.DescriptionUrl3)) continue;
                        changed = true;
                        break;
                    case ESublink.Description4:
                        switch (wordEditorHelper.Index)
                        {
                            case InsertIndex.PrefixInsert:
                                edited.Description4 = wordEditorHelper.TargetValue + original.Description4;
                                break;
                            case InsertIndex.AfterInsert:
                                edited.Description4 = original.Description4 + wordEditorHelper.TargetValue;
                                break;
                            case InsertIndex.PrefixAndSuffixInsert:
                                edited.Description4 = wordEditorHelper.TargetValue + original.Description4 +
                                                 wordEditorHelper.TargetValue;
                                break;
                        }
                        if (edited.Description4.Equals(original.Description4)) continue;
                        changed = true;
                        break;
                    case ESublink.DescriptionUrl4:
                        // The fourth URL follows the same steps; only its own fields are read and
                        // written.
                        var host4 = original.DescriptionUrl4;
                        var scheme4 = string.Empty;
                        if (original.DescriptionUrl4.StartsWith("http://"))
                        {
                            scheme4 = "http://";
                            host4 = original.DescriptionUrl4.Substring(scheme4.Length);
                        }
                        if (original.DescriptionUrl4.StartsWith("https://"))
                        {
                            scheme4 = "https://";
                            host4 = original.DescriptionUrl4.Substring(scheme4.Length);
                        }
                        switch (wordEditorHelper.Index)
                        {
                            case InsertIndex.PrefixInsert:
                                host4 = wordEditorHelper.TargetValue + host4;
                                break;
                            case InsertIndex.AfterInsert:
                                host4 = host4 + wordEditorHelper.TargetValue;
                                break;
                            case InsertIndex.PrefixAndSuffixInsert:
                                host4 = wordEditorHelper.TargetValue + host4 +
                                                 wordEditorHelper.TargetValue;
                                break;
                        }
                        edited.DescriptionUrl4 = scheme4 + host4;
                        if (!edited.DescriptionUrl4.StartsWith("http://") && !edited.DescriptionUrl4.StartsWith("https://"))
                        {
                            edited.DescriptionUrl4 = "http://" + edited.DescriptionUrl4;
                        }
                        if (edited.DescriptionUrl4.Equals(original.DescriptionUrl4)) continue;
                        changed = true;
                        break;
                    case ESublink.Description5:
                        switch (wordEditorHelper.Index)
                        {
                            case InsertIndex.PrefixInsert:
                                edited.Description5 = wordEditorHelper.TargetValue + original.Description5;
                                break;
                            case InsertIndex.AfterInsert:
                                edited.Description5 = original.Description5 + wordEditorHelper.TargetValue;
                                break;
                            case InsertIndex.PrefixAndSuffixInsert:
                                edited.Description5 = wordEditorHelper.TargetValue + original.Description5 +
                                                 wordEditorHelper.TargetValue;
                                break;
                        }
                        if (edited.Description5.Equals(original.Description5)) continue;
                        changed = true;
                        break;
                    case ESublink.DescriptionUrl5:
                        // The fifth URL follows the same steps as the others.
                        var host5 = original.DescriptionUrl5;
                        var scheme5 = string.Empty;
                        if (original.DescriptionUrl5.StartsWith("http://"))
                        {
                            scheme5 = "http://";
                            host5 = original.DescriptionUrl5.Substring(scheme5.Length);
                        }
                        if (original.DescriptionUrl5.StartsWith("https://"))
                        {
                            scheme5 = "https://";
                            host5 = original.DescriptionUrl5.Substring(scheme5.Length);
                        }
                        switch (wordEditorHelper.Index)
                        {
                            case InsertIndex.PrefixInsert:
                                host5 = wordEditorHelper.TargetValue + host5;
                                break;
                            case InsertIndex.AfterInsert:
                                host5 = host5 + wordEditorHelper.TargetValue;
                                break;
                            case InsertIndex.PrefixAndSuffixInsert:
                                host5 = wordEditorHelper.TargetValue + host5 + wordEditorHelper.TargetValue;
                                break;
                        }
                        edited.DescriptionUrl5 = scheme5 + host5;
                        if (!edited.DescriptionUrl5.StartsWith("http://") && !edited.DescriptionUrl5.StartsWith("https://"))
                        {
                            edited.DescriptionUrl5 = "http://" + edited.DescriptionUrl5;
                        }

                        // As in the other cases, only a value that differs from DescriptionUrl5 in
                        // original sets changed.
                        if (edited.DescriptionUrl5.Equals(original.DescriptionUrl5)) continue;
                        changed = true;
                        break;
                }
            }
            // edited keeps the values assigned above even for fields that did not change.
            return changed;
        }

        /// <summary>
        /// Turns wordEditorHelper.SourceValue into a literal regular expression, adjusts it for the
        /// ROpt mode, and replaces every match in each selected field of original with TargetValue,
        /// storing the result in edited. As in InsertText, fields are computed from original, so
        /// duplicates in fields do not stack. Returns true if any selected field differs from its
        /// original value afterwards.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static bool ReplaceText(ref MSublink edited, MSublink original, ESublink[] fields, WordEditorHelper<ESublink> wordEditorHelper)
        {
            var changed = false;
            // Escaping makes the source text match literally. For example, "a.b" becomes "a\.b"
            // and matches only a, dot, b, not "axb".
            var pattern = Regex.Escape(wordEditorHelper.SourceValue);
            pattern = Regex.Replace(pattern, @"\\[\s\S]", "$&");
            // Matching ignores case unless a mode below turns that off; any ROpt value not listed
            // keeps this default.
            var options = RegexOptions.IgnoreCase;
            switch (wordEditorHelper.ROpt)
            {
                // Rcs uses the same literal pattern, matched case-sensitively.
                case RegexOpt.Rcs:
                    options = RegexOptions.None;
                    break;
                case RegexOpt.Rw:
                    // Rw wraps the pattern in word boundaries so that only whole words match.
                    // Source "cat" matches in "a cat" but not in "category".
                    pattern = "\\b" + pattern + "\\b";
                    break;
                case RegexOpt.Rs:
                    options = RegexOptions.None;
                    // Rs turns the escaped characters into a character set anchored at the start
                    // or the end, matched case-sensitively, so any run of them at either end
                    // matches as a whole. With source "-" and an empty TargetValue, "--a--"
                    // becomes "a", while the inner dash of "a-b" is left alone.
                    pattern = "^[" + pattern + "]*|[" + pattern + "]*$";
                    break;
                case RegexOpt.Rici:
                    options = RegexOptions.IgnoreCase;
                    break;
            }
            // Constructing the Regex checks the final pattern once, before any field is edited.
            // Its ToString and Options then feed the static Regex.Replace calls below.
            var regex = new Regex(pattern, options);
            foreach (var field in fields)
            {
                switch (field)
                {
                    case ESublink.Description1:
                        // Regex.Replace substitutes TargetValue for every match, not just the
                        // first. Because the input is always the original value, one call never
                        // applies a replacement on top of an earlier one.
                        edited.Description1 = Regex.Replace(original.Description1, regex.ToString(), wordEditorHelper.TargetValue, regex.Options);
                        if (edited.Description1.Equals(original.Description1)) continue;
                        changed = true;
                        break;
                    case ESublink.DescriptionUrl1:
                        edited.DescriptionUrl1 = Regex.Replace(original.DescriptionUrl1, regex.ToString(), wordEditorHelper.TargetValue, regex.Options);
                        // A URL with no match is skipped before the scheme default is applied.
                        // Unlike InsertText, an untouched scheme-less URL therefore stays as it is
                        // and does not count as changed.
                        if (edited.DescriptionUrl1.Equals(original.DescriptionUrl1)) continue;
                        if (!edited.DescriptionUrl1.StartsWith("http://") && !edited.DescriptionUrl1.StartsWith("https://"))
                        {
                            edited.DescriptionUrl1 = "http://" + edited.DescriptionUrl1;
                        }
                        if (edited.DescriptionUrl1.Equals(original.DescriptionUrl1)) continue;
                        changed = true;
                        break;
                    case ESublink.Description2:
                        // Description2 through Description5 and their URLs repeat the Description1
                        // and DescriptionUrl1 steps on their own fields, so rule changes must be
                        // made in each copy.
                        edited.Description2 = Regex.Replace(original.Description2, regex.ToString(), wordEditorHelper.TargetValue, regex.Options);
                        if (edited.Description2.Equals(original.Description2)) continue;
                        changed = true;
                        break;
                    case ESublink.DescriptionUrl2:
                        edited.DescriptionUrl2 = Regex.Replace(original.DescriptionUrl2, regex.ToString(), wordEditorHelper.TargetValue, regex.Options);
                        if (edited.DescriptionUrl2.Equals(original.DescriptionUrl2)) continue;
                        // This is the same scheme default as for DescriptionUrl1, applied only
                        // after a match altered the URL.
                        if (!edited.DescriptionUrl2.StartsWith("http://") && !edited.DescriptionUrl2.StartsWith("https://"))
                        {
                            edited.DescriptionUrl2 = "http://" + edited.DescriptionUrl2;
                        }
                        if (edited.DescriptionUrl2.Equals(original.DescriptionUrl2)) continue;
                        changed = true;
                        break;
                    case ESublink.Description3:
                        edited.Description3 = Regex.Replace(original.Description3, regex.ToString(), wordEditorHelper.TargetValue, regex.Options);
                        if (edited.Description3.Equals(original.Description3)) continue;
                        changed = true;
                        break;
                    case ESublink.DescriptionUrl3:
                        edited.DescriptionUrl3 = Regex.Replace(original.DescriptionUrl3, regex.ToString(), wordEditorHelper.TargetValue, regex.Options);
                        if (edited.DescriptionUrl3.Equals(original.DescriptionUrl3)) continue;
                        if (!edited.DescriptionUrl3.StartsWith("http://") && !edited.DescriptionUrl3.StartsWith("https://"))
                        {
                            edited.DescriptionUrl3 = "http://" + edited.DescriptionUrl3;
                        }
                        if (edited.DescriptionUrl3.Equals(original.DescriptionUrl3)) continue;
                        changed = true;
                        break;
                    case ESublink.Description4:
                        edited.Description4 = Regex.Replace(original.Description4, regex.ToString(), wordEditorHelper.TargetValue, regex.Options);
                        if (edited.Description4.Equals(original.Description4)) continue;
                        changed = true;
                        break;
                    case ESublink.DescriptionUrl4:
                        edited.DescriptionUrl4 = Regex.Replace(original.DescriptionUrl4, regex.ToString(), wordEditorHelper.TargetValue, regex.Options);
                        if (edited.DescriptionUrl4.Equals(original.DescriptionUrl4)) continue;
                        // The fourth URL uses the same two-step check: first whether the
                        // replacement matched, then whether the scheme default undid the change.
                        if (!edited.DescriptionUrl4.StartsWith("http://") && !edited.DescriptionUrl4.StartsWith("https://"))
                        {
                            edited.DescriptionUrl4 = "http://" + edited.DescriptionUrl4;
                        }
                        if (edited.DescriptionUrl4.Equals(original.DescriptionUrl4)) continue;
                        changed = true;
                        break;
                    case ESublink.Description5:
                        edited.Description5 = Regex.Replace(original.Description5, regex.ToString(), wordEditorHelper.TargetValue, regex.Options);
                        if (edited.Description5.Equals(original.Description5)) continue;
                        changed = true;
                        break;
                    case ESublink.DescriptionUrl5:
                        edited.DescriptionUrl5 = Regex.Replace(original.DescriptionUrl5, regex.ToString(), wordEditorHelper.TargetValue, regex.Options);
                        if (edited.DescriptionUrl5.Equals(original.DescriptionUrl5)) continue;
                        // The fifth URL gets the same default scheme after a change.
                        if (!edited.DescriptionUrl5.StartsWith("http://") && !edited.DescriptionUrl5.StartsWith("https://"))
                        {
                            edited.DescriptionUrl5 = "http://" + edited.DescriptionUrl5;
                        }
                        // As for the other URLs, a value that only regained its original scheme is
                        // not counted as changed.
                        if (edited.DescriptionUrl5.Equals(original.DescriptionUrl5)) continue;
                        changed = true;
                        break;
                }
            }
            // This is false when fields is empty, or when no selected field ends up different from
            // its original value.
            return changed;
        }
    }
}
