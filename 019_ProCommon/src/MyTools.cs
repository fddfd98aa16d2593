using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace Pro.Common
{
    /// <summary>
    /// Small helpers shared by the platform parts: ids, dates, batches, report figures, URLs and text.
    /// </summary>
    public static class MyTools
    {
        /// <summary>
        /// The hash of the text a Shenma plan shows for "all regions" (全部地域): the region editor
        /// compares the chosen text's hash with it.
        /// </summary>
        public static readonly int ShenmaAllRegionsHashCode = "全部地域".GetHashCode();

        /// <summary>
        /// The hash of the schedule JSON of a Shenma plan that runs every hour of the week.
        /// </summary>
        public static readonly int ShenmaAllScheduleHashCode = MyJson.SerializeObject(System.Linq.Enumerable.Range(1, 7).Select(d => new { weekDay = d, startHour = 0, endHour = 24 }).ToList()).GetHashCode();

        /// <summary>
        /// A click rate (clicks / impressions) is stored as a whole number scaled by this factor, e.g. 0.0123 as 123.
        /// </summary>
        public const long CtrMultiples = 10000;

        /// <summary>
        /// Format of money figures (cost, cost per click).
        /// </summary>
        public const string MoneyFormat = "0.00";

        /// <summary>
        /// Format of update times shown to the user.
        /// </summary>
        public const string UpdateTimeFormat = "yyyy-MM-dd HH:mm:ss";

        /// <summary>
        /// The earliest date a date range can name; stands for "no start date".
        /// </summary>
        public static readonly DateTime StartDateTime = new DateTime(1970, 1, 1);

        /// <summary>
        /// The latest date a date range can name; stands for "no end date" (all dates).
        /// </summary>
        public static readonly DateTime EndDateTime = new DateTime(2099, 12, 31);

        /// <summary>
        /// Each province and its capital city, named as the platforms' region lists name them (no 省/市 suffix).
        /// </summary>
        public static readonly Dictionary<string, string> ProvincialCapital = new Dictionary<string, string>
        {
            { "河北", "石家庄" }, { "山西", "太原" }, { "内蒙古", "呼和浩特" }, { "辽宁", "沈阳" }, { "吉林", "长春" },
            { "黑龙江", "哈尔滨" }, { "江苏", "南京" }, { "浙江", "杭州" }, { "安徽", "合肥" }, { "福建", "福州" },
            { "江西", "南昌" }, { "山东", "济南" }, { "河南", "郑州" }, { "湖北", "武汉" }, { "湖南", "长沙" },
            { "广东", "广州" }, { "广西", "南宁" }, { "海南", "海口" }, { "四川", "成都" }, { "贵州", "贵阳" },
            { "云南", "昆明" }, { "西藏", "拉萨" }, { "陕西", "西安" }, { "甘肃", "兰州" }, { "青海", "西宁" },
            { "宁夏", "银川" }, { "新疆", "乌鲁木齐" }
        };

        public static string NewGuid()
        {
            return Guid.NewGuid().ToString();
        }

        /// <summary>
        /// A new random 64-bit id.
        /// </summary>
        public static long GuidToLongID()
        {
            return BitConverter.ToInt64(Guid.NewGuid().ToByteArray(), 0);
        }

        public static DateTime CurrentDateTime()
        {
            return DateTime.Now;
        }

        /// <summary>
        /// Milliseconds from start to end (negative when end comes first).
        /// </summary>
        public static long GetDateTimeTicks(this DateTime start, DateTime end)
        {
            return (long)(end - start).TotalMilliseconds;
        }

        /// <summary>
        /// Milliseconds from start to now.
        /// </summary>
        public static long GetDateTimeTicks(this DateTime start)
        {
            return GetDateTimeTicks(start, DateTime.Now);
        }

        /// <summary>
        /// Whole days from the day of second to the day of first (times of day are ignored).
        /// </summary>
        public static int GetDateTimeDaysDiff(DateTime first, DateTime second)
        {
            return (first.Date - second.Date).Days;
        }

        /// <summary>
        /// Whole minutes from second to first.
        /// </summary>
        public static int GetDateTimeMinutesDiff(DateTime first, DateTime second)
        {
            return (int)(first - second).TotalMinutes;
        }

        /// <summary>
        /// Whole seconds from second to first.
        /// </summary>
        public static int GetDateTimeSecondsDiff(DateTime first, DateTime second)
        {
            return (int)(first - second).TotalSeconds;
        }

        /// <summary>
        /// Milliseconds since 1970-01-01 UTC, as Java's Calendar.getTimeInMillis gives them.
        /// </summary>
        public static long GetDatatimeToJavaCalendarTimeInMillis(DateTime time)
        {
            return new DateTimeOffset(time).ToUnixTimeMilliseconds();
        }

        /// <summary>
        /// The local time of a Java timestamp (milliseconds since 1970-01-01 UTC).
        /// </summary>
        public static DateTime GetJavaCalendarTimeInMillisToDateTime(long millis)
        {
            return DateTimeOffset.FromUnixTimeMilliseconds(millis).LocalDateTime;
        }

        /// <summary>
        /// Elapsed time as hours:minutes:seconds, e.g. "01:02:03".
        /// </summary>
        public static string GetTimeSpanStr(TimeSpan time)
        {
            return string.Format("{0:00}:{1:00}:{2:00}", (int)time.TotalHours, time.Minutes, time.Seconds);
        }

        /// <summary>
        /// A byte count in the largest fitting unit, e.g. "1.50MB".
        /// </summary>
        public static string GetFileSizeStr(long bytes)
        {
            string[] units = { "B", "KB", "MB", "GB", "TB" };
            double size = bytes;
            var unit = 0;
            while (size >= 1024 && unit < units.Length - 1)
            {
                size /= 1024;
                unit++;
            }

            return unit == 0 ? bytes + units[0] : size.ToString("0.00", CultureInfo.InvariantCulture) + units[unit];
        }

        /// <summary>
        /// How many batches of batchSize items the items make (the last one may be short).
        /// </summary>
        public static int GetForTimes<T>(IEnumerable<T> items, int batchSize)
        {
            var count = items?.Count() ?? 0;
            return (count + batchSize - 1) / batchSize;
        }

        /// <summary>
        /// Batch number index (from 0) of batchSize items.
        /// </summary>
        public static List<T> GetPerRangeItem<T>(IEnumerable<T> items, int index, int batchSize)
        {
            return items.Skip(index * batchSize).Take(batchSize).ToList();
        }

        /// <summary>
        /// A stored click rate (scaled by <see cref="CtrMultiples"/>) as a percentage, e.g. 123 as 1.23.
        /// </summary>
        public static double ConvertCtrToPer(double ctr)
        {
            return ctr / CtrMultiples * 100;
        }

        public static double Rounded(double value, int digits)
        {
            return Math.Round(value, digits, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// A 64-bit tag of the given texts, the same on every run, so that rows with the same texts (e.g. the same
        /// plan and group name) can be found as repeats by the tag alone.
        /// </summary>
        public static long GetRepeatTag(params string[] texts)
        {
            var joined = string.Join("\u0001", texts.Select(t => t ?? string.Empty));
            var hash = MD5.HashData(Encoding.UTF8.GetBytes(joined));
            return BitConverter.ToInt64(hash, 0);
        }

        /// <summary>
        /// The text as a quoted SQL string literal, with its single quotes doubled.
        /// </summary>
        public static string SqlStringGetValue(string value)
        {
            return "'" + (value ?? string.Empty).Replace("'", "''") + "'";
        }

        public static string StringJoin<T>(string separator, IEnumerable<T> values)
        {
            return string.Join(separator, values);
        }

        /// <summary>
        /// True when both hold the same values in the same order (two nulls match).
        /// </summary>
        public static bool ArrayCompare<T>(T[] first, T[] second)
        {
            if (first == null || second == null)
            {
                return first == second;
            }

            return first.SequenceEqual(second);
        }

        public static string ToBase64String(string text)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text ?? string.Empty));
        }

        /// <summary>
        /// Turns \uXXXX escapes (as in JSON error messages) into the characters they stand for.
        /// </summary>
        public static string ConvertUnicodeToChinese(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }

            return Regex.Replace(text, @"\\u([0-9a-fA-F]{4})",
                m => ((char)int.Parse(m.Groups[1].Value, NumberStyles.HexNumber, CultureInfo.InvariantCulture)).ToString());
        }

        public static bool IsExistChinese(string text)
        {
            return !string.IsNullOrEmpty(text) && Regex.IsMatch(text, @"[\u4e00-\u9fa5]");
        }

        /// <summary>
        /// True when the text is one or more digits only.
        /// </summary>
        public static bool IsNum(string text)
        {
            return !string.IsNullOrEmpty(text) && text.All(c => c >= '0' && c <= '9');
        }

        /// <summary>
        /// The text without the wildcard parts in {}, [] or () (brackets included).
        /// </summary>
        public static string GetStringExcludeBrackets(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }

            return Regex.Replace(text, @"\{[^{}]*\}|\[[^\[\]]*\]|\([^()]*\)", string.Empty);
        }

        /// <summary>
        /// The values of attribute attributeName on every tagName element of the HTML, in order.
        /// </summary>
        public static List<string> HtmlElementMatch(string html, string tagName, string attributeName)
        {
            var pattern = "<" + Regex.Escape(tagName) + @"\b[^>]*?\b" + Regex.Escape(attributeName)
                          + @"\s*=\s*(?:""(?<v>[^""]*)""|'(?<v>[^']*)'|(?<v>[^\s>]+))";
            return Regex.Matches(html ?? string.Empty, pattern, RegexOptions.IgnoreCase)
                .Select(m => m.Groups["v"].Value)
                .ToList();
        }

        /// <summary>
        /// The host of a URL ("www.a.com" for "http://www.a.com/x"); a URL without scheme is read as http. Empty when
        /// no host can be taken.
        /// </summary>
        public static string GetHostUrl(string url)
        {
            if (string.IsNullOrWhiteSpace(url))
            {
                return string.Empty;
            }

            url = url.Trim();
            if (!url.Contains("://"))
            {
                url = "http://" + url;
            }

            return Uri.TryCreate(url, UriKind.Absolute, out var uri) ? uri.Host : string.Empty;
        }

        /// <summary>
        /// The second-level domain of a URL ("a.com" for "http://www.a.com/x", "a.com.cn" for "www.a.com.cn").
        /// </summary>
        public static string GetSecondUrl(string url)
        {
            var host = GetHostUrl(url);
            var labels = host.Split('.', StringSplitOptions.RemoveEmptyEntries);
            if (labels.Length <= 2)
            {
                return host;
            }

            string[] genericLabels = { "com", "net", "org", "gov", "edu", "ac" };
            var take = labels[^1].Length == 2 && genericLabels.Contains(labels[^2]) ? 3 : 2;
            return string.Join(".", labels.Skip(labels.Length - take));
        }

        /// <summary>
        /// The key=value pairs of a query-style text ("a=1&amp;b=2", a leading "?" allowed), values unescaped.
        /// </summary>
        public static Dictionary<string, string> ParseUrl(string url)
        {
            var result = new Dictionary<string, string>();
            if (string.IsNullOrEmpty(url))
            {
                return result;
            }

            var query = url.Contains('?') ? url.Substring(url.IndexOf('?') + 1) : url;
            foreach (var pair in query.Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                var at = pair.IndexOf('=');
                var key = at < 0 ? pair : pair.Substring(0, at);
                result[Uri.UnescapeDataString(key)] = at < 0 ? string.Empty : Uri.UnescapeDataString(pair.Substring(at + 1));
            }

            return result;
        }

        /// <summary>
        /// The pairs back as query-style text ("a=1&amp;b=2"), the reverse of <see cref="ParseUrl"/>.
        /// </summary>
        public static string ToStringValue(Dictionary<string, string> values)
        {
            return string.Join("&", values.Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value ?? string.Empty)));
        }

        /// <summary>
        /// Downloads the file at url into folder (created when missing) under the URL's file name and gives its full
        /// path.
        /// </summary>
        public static string GetFileFromUrl(string folder, string url)
        {
            Directory.CreateDirectory(folder);
            var fileName = Path.GetFileName(new Uri(url).LocalPath);
            if (string.IsNullOrEmpty(fileName))
            {
                fileName = NewGuid();
            }

            var path = Path.Combine(folder, fileName);
            using (var client = new HttpClient())
            using (var response = client.GetStreamAsync(url).GetAwaiter().GetResult())
            using (var file = File.Create(path))
            {
                response.CopyTo(file);
            }

            return path;
        }
    }
}
