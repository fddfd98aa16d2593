using Pro.Bidding.SQLite;
using System;
using System.Collections.Generic;
using TBO2CNQcJ1fTlmLpFWX;

#nullable disable
namespace Pro.BidShenma.Levels
{
  /// <summary>
  /// Maps member-level names to keyword lists for two data-source types; any other source gets
  /// empty results.
  /// </summary>
  internal class LevelKeywordTable
  {
    /// <summary>
    /// Each level map uses the same string as key and value, so a map lookup checks a name and
    /// returns it unchanged.
    /// </summary>
    internal static Dictionary<string, string> PassengerLevels;
    internal static Dictionary<string, string> TeamLevels;

    /// <summary>
    /// TeamLevels holds one entry, which is also one of the passenger levels; both maps are filled
    /// once, when the type is first used.
    /// </summary>
    static LevelKeywordTable()
    {
      LevelKeywordTable.PassengerLevels = new Dictionary<string, string>()
      {
        { uI1a0yQFHan5K6JUElO.ugwVA7rvPl(9930), uI1a0yQFHan5K6JUElO.ugwVA7rvPl(9930) },
        { uI1a0yQFHan5K6JUElO.ugwVA7rvPl(9958), uI1a0yQFHan5K6JUElO.ugwVA7rvPl(9958) },
        { uI1a0yQFHan5K6JUElO.ugwVA7rvPl(9986), uI1a0yQFHan5K6JUElO.ugwVA7rvPl(9986) },
        { uI1a0yQFHan5K6JUElO.ugwVA7rvPl(10014), uI1a0yQFHan5K6JUElO.ugwVA7rvPl(10014) },
        { uI1a0yQFHan5K6JUElO.ugwVA7rvPl(10044), uI1a0yQFHan5K6JUElO.ugwVA7rvPl(10044) },
        { uI1a0yQFHan5K6JUElO.ugwVA7rvPl(10072), uI1a0yQFHan5K6JUElO.ugwVA7rvPl(10072) },
        { uI1a0yQFHan5K6JUElO.ugwVA7rvPl(10100), uI1a0yQFHan5K6JUElO.ugwVA7rvPl(10100) },
        { uI1a0yQFHan5K6JUElO.ugwVA7rvPl(10128), uI1a0yQFHan5K6JUElO.ugwVA7rvPl(10128) },
        { uI1a0yQFHan5K6JUElO.ugwVA7rvPl(10158), uI1a0yQFHan5K6JUElO.ugwVA7rvPl(10158) },
        { uI1a0yQFHan5K6JUElO.ugwVA7rvPl(10186), uI1a0yQFHan5K6JUElO.ugwVA7rvPl(10186) },
        { uI1a0yQFHan5K6JUElO.ugwVA7rvPl(10214), uI1a0yQFHan5K6JUElO.ugwVA7rvPl(10214) },
        { uI1a0yQFHan5K6JUElO.ugwVA7rvPl(10242), uI1a0yQFHan5K6JUElO.ugwVA7rvPl(10242) },
        { uI1a0yQFHan5K6JUElO.ugwVA7rvPl(10270), uI1a0yQFHan5K6JUElO.ugwVA7rvPl(10270) }
      };
      LevelKeywordTable.TeamLevels = new Dictionary<string, string>()
      {
        { uI1a0yQFHan5K6JUElO.ugwVA7rvPl(10270), uI1a0yQFHan5K6JUElO.ugwVA7rvPl(10270) }
      };
    }

    /// <summary>
    /// Returns the shared static dictionaries themselves, so a caller that changes the result
    /// changes the table for every later caller.
    /// </summary>
    internal static Dictionary<string, string> GetLevelMap(DBKey key)
    {
      // A null key throws here, while GetLevelKeywords returns an empty list for null.
      if (key == null)
        throw new Exception(uI1a0yQFHan5K6JUElO.ugwVA7rvPl(9908));
      switch (key.Type)
      {
        case DBType.KUGOU_PASSENGER:
          return LevelKeywordTable.PassengerLevels;
        case DBType.TeamDatas:
          return LevelKeywordTable.TeamLevels;
        default:
          // Unknown source types get a fresh empty map, so callers can iterate without a null
          // check.
          return new Dictionary<string, string>();
      }
    }

    internal static List<string> GetLevelKeywords(DBKey key, string level)
    {
      if (key == null)
        return new List<string>();
      switch (key.Type)
      {
        case DBType.KUGOU_PASSENGER:
          return LevelKeywordTable.GetPassengerLevelKeywords(key, level);
        case DBType.TeamDatas:
          return LevelKeywordTable.GetTeamLevelKeywords(key, level);
        default:
          return new List<string>();
      }
    }

    /// <summary>
    /// Each known level name sends the lookup to its own provider; an unmatched or null level
    /// returns an empty list.
    /// </summary>
    private static List<string> GetPassengerLevelKeywords(DBKey key, string level)
    {
      string str = level;
      if (str == uI1a0yQFHan5K6JUElO.ugwVA7rvPl(10158))
        return tGIodVaJ6GSfCEQb07.qY4BUFbQGkVKaKNjvL.z6aPFMefuK(key, level);
      if (str == uI1a0yQFHan5K6JUElO.ugwVA7rvPl(10044))
        return tO8sHoYd8gBn7lGcNT.evaX94USvXGKEZ2Pkh.GcGP2ML5fI(key, level);
      if (str == uI1a0yQFHan5K6JUElO.ugwVA7rvPl(9958))
        return zZC1vZmOTl6vO910RJ.ccNgbgBGCqpNFcAZ6a.dt8PW5WPo4(key, level);
      if (str == uI1a0yQFHan5K6JUElO.ugwVA7rvPl(10072))
        return aJDXHvJhpQYY0h4HZU.rU05CVqKhvHAMvLlgm.WpmPj5WOxP(key, level);
      if (str == uI1a0yQFHan5K6JUElO.ugwVA7rvPl(10242))
        return Oexyg6eUsJrTg3cjJL.wKImh6115vJfVwCWYT.HSKPb2X9qB(key, level);
      if (str == uI1a0yQFHan5K6JUElO.ugwVA7rvPl(10214))
        return JjtNMYoDobmcyGOX2j.pL7TW3pH37hmKFAmSo.FV2Pl8tmUe(key, level);
      if (str == uI1a0yQFHan5K6JUElO.ugwVA7rvPl(10100))
        return FRJlr1NX4GidOUF8DR.TIZHuX8TEIEfF8snS0.T3KPxkl0b6(key, level);
      if (str == uI1a0yQFHan5K6JUElO.ugwVA7rvPl(9986))
        return XOyE4RMlLnxTpqUYAi.Y5ZAuHlWdGksYNMgn1.elUP5s6ES9(key, level);
      if (str == uI1a0yQFHan5K6JUElO.ugwVA7rvPl(9930))
        return NiS4t5A4M77Xq7rF7R.sMkbr44T2EgxwUoOvI.PgvPY1c613(key, level);
      if (str == uI1a0yQFHan5K6JUElO.ugwVA7rvPl(10128))
        return MxPo7b7NvuMWDBme8U.x822y2IM6VlQ7rCT0q.zbfPEn1dvv(key, level);
      if (str == uI1a0yQFHan5K6JUElO.ugwVA7rvPl(10186))
        return DvMdLcnFkmkhb5npr1.pwSn0DXSApmD9wAOHp.KxhPpSkBLv(key, level);
      if (str == uI1a0yQFHan5K6JUElO.ugwVA7rvPl(10014))
        return ajRq2fhDOXJHCDmSFy.E4kf6oC9dqRpPKuIQE.aEwP3WrDjo(key, level);
      if (str == uI1a0yQFHan5K6JUElO.ugwVA7rvPl(10270))
        return c0loqD9VCq1S4VOrJ9.Yrmx53P9VbTxM3XwNU.THpPDcXBdA(key, level);
      return new List<string>();
    }

    private static List<string> GetTeamLevelKeywords(DBKey key, string level)
    {
      // Team sources answer only the one shared level, using the same provider as the passenger
      // path for that level.
      if (!(level == uI1a0yQFHan5K6JUElO.ugwVA7rvPl(10270)))
        return new List<string>();
      return c0loqD9VCq1S4VOrJ9.Yrmx53P9VbTxM3XwNU.THpPDcXBdA(key, level);
    }
  }
}
