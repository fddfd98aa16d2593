namespace Pro.Services.Model
{
    // The bodies MyService sends to the user service (as JSON) and the user information it reads.

    /// <summary>Sign-in.</summary>
    internal class ReqLogon
    {
    }

    /// <summary>A verification code by SMS.</summary>
    internal class ReqSMS
    {
    }

    /// <summary>Registration of a new user.</summary>
    internal class ReqRegister
    {
    }

    /// <summary>A check of a verification code.</summary>
    internal class ReqValidate
    {
    }

    /// <summary>A change of the password.</summary>
    internal class ReqUpdatePassword
    {
    }

    /// <summary>A change of the user information.</summary>
    internal class ReqUInfo
    {
    }

    /// <summary>The user information.</summary>
    public class UInfo
    {
    }
}

namespace Pro.Services.Model
{
    using System;
    using System.Collections.Generic;

    /// <summary>The account whose missing report days are asked for.</summary>
    internal class ReqReportUpdateTime
    {
        public long AccountId { get; set; }
    }

    /// <summary>The days (from StartTime to EndTime) whose report the analytics service lacks.</summary>
    public class ReportUploadDate
    {
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
    }

    /// <summary>The daily report of a 360 account (I = account id, R = the days).</summary>
    public class QH360ReportUploadData
    {
        public long I { get; set; }
        public List<ReportUploadData> R { get; set; }
    }

    /// <summary>One day of a report: D = date (yyyyMMdd), K = clicks, M = impressions, O = cost, T = device ("pc"/"mobile").</summary>
    public class ReportUploadData
    {
        public string D { get; set; }
        public long K { get; set; }
        public long M { get; set; }
        public double O { get; set; }
        public string T { get; set; }
    }
}
