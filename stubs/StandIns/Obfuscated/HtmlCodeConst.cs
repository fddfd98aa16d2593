// Stand-in for the obfuscator's string table: hands back each entry's number as text; no entry is decoded.
// These entries are named, not numbered: each holds its own name (the hidden page-parsing patterns stay hidden).
public static class HtmlCodeConst
{
    public static readonly string CO5Llt7QvaHohZYzRs = nameof(CO5Llt7QvaHohZYzRs);
    public static readonly string GbXIFNhc9pEC81sJ = nameof(GbXIFNhc9pEC81sJ);
    public static readonly string O3fNEiq56dvO4tsTJ = nameof(O3fNEiq56dvO4tsTJ);
    public static readonly string TpJL1E1JLaXdVGgzxZ = nameof(TpJL1E1JLaXdVGgzxZ);
    public static readonly string VMBswlqEbHRb3ogdu = nameof(VMBswlqEbHRb3ogdu);
    public static readonly string ZHKDhKU7hFtts9GYZT = nameof(ZHKDhKU7hFtts9GYZT);
    public static readonly string ZHOqXoNlm93sIAWcJ = nameof(ZHOqXoNlm93sIAWcJ);
    public static readonly string ae2H0rclgYIHq4_k = nameof(ae2H0rclgYIHq4_k);
    public static readonly string bl49rqMKoB1R5mbyEf = nameof(bl49rqMKoB1R5mbyEf);
    public static readonly string bmCS9iwrK5q0cMSE = nameof(bmCS9iwrK5q0cMSE);
    public static readonly string cskaQmdoolrk0jmIvx = nameof(cskaQmdoolrk0jmIvx);
    public static readonly string eCaDRFdMCBCpDyiKu = nameof(eCaDRFdMCBCpDyiKu);
    public static readonly string fqlRvWl19WPvqfVedP = nameof(fqlRvWl19WPvqfVedP);
    public static readonly string hL1inUqsn9vMvklO8b = nameof(hL1inUqsn9vMvklO8b);
    public static readonly string jVBLrbuC_SwEA4__jD = nameof(jVBLrbuC_SwEA4__jD);
    public static readonly string mEVu1DmBwipesp = nameof(mEVu1DmBwipesp);
    public static readonly string p18q5AdTo8TN3ruUy = nameof(p18q5AdTo8TN3ruUy);
    public static readonly string rDzJxHS3jvcfeWmpNh = nameof(rDzJxHS3jvcfeWmpNh);
    public static readonly string teGLSTvDu9bZIodhhtx = nameof(teGLSTvDu9bZIodhhtx);
    public static readonly string wjO7fdLaD60dQ11V7 = nameof(wjO7fdLaD60dQ11V7);
    public static readonly string wxWULkOoUStVZgi7ZT = nameof(wxWULkOoUStVZgi7ZT);
    public static readonly string xaFvKyqWdVusuQ3b = nameof(xaFvKyqWdVusuQ3b);
    public static readonly string yWjTrZW8uDKe0pdY5mX = nameof(yWjTrZW8uDKe0pdY5mX);
}
