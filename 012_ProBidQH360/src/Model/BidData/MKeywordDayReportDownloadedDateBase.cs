/*
 * Holds one report date that raises a change event and keeps a flag showing whether the date was
 * assigned through the property. Equality and hashing both use the date's text form.
 * GetColumnString returns the same column string that the change event names.
 */
using System;
using System.ComponentModel;
using Pro.BidQH360.Model.BidData.ColumnName;

namespace Pro.BidQH360.Model.BidData;

public class MKeywordDayReportDownloadedDateBase : INotifyPropertyChanged
{
	protected DateTime _reportdate;

	protected bool _isreportdate;

	public virtual DateTime ReportDate
	{
		get
		{
			return _reportdate;
		}
		set
		{
			// The flag is set before the comparison, so assigning an unchanged date still marks it
			// as set, but raises no event.
			_isreportdate = true;
			if (value != _reportdate)
			{
				_reportdate = value;
				NotifyPropertyChanged("MRCMASIvDtOASSkiDFr");
			}
		}
	}

	public bool IsReportDate
	{
		get
		{
			return _isreportdate;
		}
		set
		{
			_isreportdate = value;
		}
	}

	public void SetReportDate(DateTime reportdate)
	{
		// Leaves both the flag and the event untouched.
		_reportdate = reportdate;
	}

	public event PropertyChangedEventHandler PropertyChanged;

	protected void NotifyPropertyChanged(string info)
	{
		if (this.PropertyChanged != null)
		{
			this.PropertyChanged(this, new PropertyChangedEventArgs(info));
		}
	}

	public override string ToString()
	{
		return $"{ReportDate}";
	}

	public override int GetHashCode()
	{
		return ToString().GetHashCode();
	}

	public override bool Equals(object obj)
	{
		if (obj == null || GetType() != obj.GetType())
		{
			return false;
		}
		// Compares hash codes of the formatted date text, not the DateTime values.
		return GetHashCode() == obj.GetHashCode();
	}

	public static string GetColumnString(EKeywordDayReportDownloadedDate column)
	{
		switch (column)
		{
		case EKeywordDayReportDownloadedDate.ReportDate:
			return "MRCMASIvDtOASSkiDFr";
		default:
			throw new Exception();
		}
	}

	public MKeywordDayReportDownloadedDateBase Copy()
	{
		return (MKeywordDayReportDownloadedDateBase)new MKeywordDayReportDownloadedDateBase
		{
			// Going through the setter marks the copy's flag true even when the source's flag is
			// false.
			ReportDate = ReportDate
		};
	}

	public MKeywordDayReportDownloadedDateBase()
	{
		_isreportdate = false;
	}
}
