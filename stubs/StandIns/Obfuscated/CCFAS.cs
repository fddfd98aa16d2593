// Stand-in for the obfuscator's string table: each entry has no number, so it hands back the entry's own (garbled) name; no entry is decoded.
public static class CCFAS
{
    public static string AR1FITIKE7EC8JUYFRAI0K1Z1OWJDY() => nameof(AR1FITIKE7EC8JUYFRAI0K1Z1OWJDY);
    public static string AR4AA5XGCHA87ZQ1Y1H() => nameof(AR4AA5XGCHA87ZQ1Y1H);
    public static string ARAKE8YTUFU8CEETG3OWW7E6XPNK2y() => nameof(ARAKE8YTUFU8CEETG3OWW7E6XPNK2y);
    public static string ARCDEB1YQID079SZ3D() => nameof(ARCDEB1YQID079SZ3D);
    public static string ARDJFM93TFK57Z8E1K() => nameof(ARDJFM93TFK57Z8E1K);
    public static string ARF0WBLWQXOOJYM13TILY49IJ82Y() => nameof(ARF0WBLWQXOOJYM13TILY49IJ82Y);
    public static string ARHUJC63799RZOGMEDN() => nameof(ARHUJC63799RZOGMEDN);
    public static string ARNFTYNMG7QE6QEA7I1GZOWD4O6ZVO() => nameof(ARNFTYNMG7QE6QEA7I1GZOWD4O6ZVO);
    public static string ARP06EE5MF0RJVHUHLC() => nameof(ARP06EE5MF0RJVHUHLC);
    public static string ARUB75ZI2KYSNC9G8B9FLZVKNTKFC() => nameof(ARUB75ZI2KYSNC9G8B9FLZVKNTKFC);
    public static string ARYZ6GF7F6DWPAJ89E910LTMI3wNWJFA4CIT() => nameof(ARYZ6GF7F6DWPAJ89E910LTMI3wNWJFA4CIT);
}
