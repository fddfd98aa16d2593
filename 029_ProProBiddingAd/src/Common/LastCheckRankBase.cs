/*
 * Keeps, per account and keyword, the last seen snapshot regions and ad URLs in an in-memory
 * dictionary keyed by "accountId-keywordId". Each of the three UpdateList overloads creates the
 * entry on first sight or overwrites fields of the existing one, and GetModel and GetRegion read
 * it back. All dictionary access goes through objLock. A C# lock can be re-entered by the thread
 * that already holds it, so the inner locks inside the outer one never block.
 */
using System.Collections.Generic;
using Pro.Model;

namespace Pro.ProBiddingAd.Common
{
    public class LastCheckRankBase
    {
        /// <summary>
        /// Single monitor shared by every method; it guards all reads and writes of crgList.
        /// </summary>
        private object objLock = new object();
        /// <summary>
        /// Created lazily by whichever method runs first; it never shrinks, as no member removes
        /// entries.
        /// </summary>
        private Dictionary<string, CheckRankRegion> crgList;


        /// <summary>
        /// Sets both URLs. It also sets the mobile or desktop region, chosen by _isMobile, but only
        /// when _region is non-empty; an empty region leaves any stored region as it was.
        /// </summary>
        public void UpdateList(long _accountId, long _keywordId, bool _isMobile, string _region, string _preAdUrl, string _lastAdUrl)
        {
            if (crgList == null)
                crgList = new Dictionary<string, CheckRankRegion>();
            // Composite key: account 12 and keyword 345 give "12-345". Every method builds it the
            // same way, so they all address the same entry.
            var index = _accountId.ToString() + "-" + _keywordId.ToString();
            // The key check and the update run under one lock, so no second caller can add the
            // same key between them.
            lock (objLock)
            {
            bool flag = false;
            lock (objLock)
            {
                flag = crgList.ContainsKey(index);
            }
            if (flag)
            {
                lock (objLock)
                {
                    if (!string.IsNullOrEmpty(_region))
                    {
                        if (_isMobile)
                            crgList[index].MobileSnapShotRegion = _region;
                        else
                            crgList[index].SnapShotRegion = _region;
                    }
                    crgList[index].PreAdUrl = _preAdUrl;
                    crgList[index].LastAdUrl = _lastAdUrl;
                }
            }
            else
            {
                // A new entry starts with only the fields supplied here; the other region field
                // stays at its default.
                var crg = new CheckRankRegion();
                crg.AccountId = _accountId;
                crg.KeyWordId = _keywordId;
                if (!string.IsNullOrEmpty(_region))
                {
                    if (_isMobile)
                        crg.MobileSnapShotRegion = _region;
                    else
                        crg.SnapShotRegion = _region;
                }
                crg.PreAdUrl = _preAdUrl;
                crg.LastAdUrl = _lastAdUrl;
                lock (objLock)
                {
                    crgList.Add(index, crg);
                }
            }
            }
        }
        /// <summary>
        /// Updates only the two URLs. _isMobile is accepted but not read, so the regions of an
        /// existing entry are untouched.
        /// </summary>
        public void UpdateList(long _accountId, long _keywordId, bool _isMobile, string _preAdUrl, string _lastAdUrl)
        {
            if (crgList == null)
                crgList = new Dictionary<string, CheckRankRegion>();
            var index = _accountId.ToString() + "-" + _keywordId.ToString();
            lock (objLock)
            {
            bool flag = false;
            lock (objLock)
            {
                flag = crgList.ContainsKey(index);
            }
            if (flag)
            {
                lock (objLock)
                {
                    crgList[index].PreAdUrl = _preAdUrl;
                    crgList[index].LastAdUrl = _lastAdUrl;
                }
            }
            else
            {
                var crg = new CheckRankRegion();
                crg.AccountId = _accountId;
                crg.KeyWordId = _keywordId;
                crg.PreAdUrl = _preAdUrl;
                crg.LastAdUrl = _lastAdUrl;
                lock (objLock)
                {
                    crgList.Add(index, crg);
                }
            }
            }
        }

        /// <summary>
        /// Returns before touching the dictionary when _region is null or empty, so an empty region
        /// never creates an entry.
        /// </summary>
        public void UpdateList(long _accountId, long _keywordId, bool _isMobile, string _region)
        {
            if (crgList == null)
                crgList = new Dictionary<string, CheckRankRegion>();
            if (string.IsNullOrEmpty(_region))
                return;

            var index = _accountId.ToString() + "-" + _keywordId.ToString();
            lock (objLock)
            {
            bool flag = false;
            lock (objLock)
            {
                flag = crgList.ContainsKey(index);
            }
            if (flag)
            {
                lock (objLock)
                {
                    if (_isMobile)
                        crgList[index].MobileSnapShotRegion = _region;
                    else
                        crgList[index].SnapShotRegion = _region;
                }
            }
            else
            {
                var crg = new CheckRankRegion();
                crg.AccountId = _accountId;
                crg.KeyWordId = _keywordId;

                if (_isMobile)
                    crg.MobileSnapShotRegion = _region;
                else
                    crg.SnapShotRegion = _region;
                lock (objLock)
                {
                    crgList.Add(index, crg);
                }
            }
            }
        }
        /// <summary>
        /// Returns the result of Copy() on the stored entry rather than the entry itself, or null
        /// when the key is absent.
        /// </summary>
        public CheckRankRegion GetModel(long _accountId, long _keywordId)
        {
            if (crgList == null)
                crgList = new Dictionary<string, CheckRankRegion>();
            lock (objLock)
            {
                var index = _accountId.ToString() + "-" + _keywordId.ToString();
                if (crgList.ContainsKey(index))
                    return crgList[index].Copy();
            }
            return null;
        }
        /// <summary>
        /// Returns "" for an unknown key, but for a known key returns the stored field as is, which
        /// may be null if that device's region was never set.
        /// </summary>
        public string GetRegion(long _accountId, long _keywordId, bool _isMobile)
        {
            if (crgList == null)
                crgList = new Dictionary<string, CheckRankRegion>();
            lock (objLock)
            {
                var index = _accountId.ToString() + "-" + _keywordId.ToString();
             
                if (crgList.ContainsKey(index))
                {
                    if (_isMobile)
                       return   crgList[index].MobileSnapShotRegion;
                    else
                        return  crgList[index].SnapShotRegion;
                }
            }
            return "";
        }
    }
}
