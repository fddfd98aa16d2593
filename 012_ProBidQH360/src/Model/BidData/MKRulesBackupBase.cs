/*
 * Holds one backup record's fields and tracks which of them have been assigned through their
 * public properties. Each property setter marks its Is* flag on every assignment, but raises
 * PropertyChanged only when the new value differs from the stored one. The Set* methods write the
 * fields directly, leaving flags untouched and raising no event. Identity rests on the Backupuuid
 * string: ToString, GetHashCode and Equals all derive from it.
 */
#region Namespaces

using System;




using System.ComponentModel;


using Pro.BidQH360.Model.BidData.ColumnName;


using Pro.BidQH360.BidManager.Enum;



#endregion Namespaces



namespace Pro.BidQH360.Model.BidData

{
public class MKRulesBackupBase : INotifyPropertyChanged

{

#region Variables

protected string _backupuuid;

protected string _backupname;

protected string _descript;

protected string _pinyin;

protected EBackupStatus _backupstatus;

protected DateTime _createtime;

protected DateTime _updatetime;

/// <summary>
/// Each Is* flag starts false and becomes true the first time its property setter runs; no setter
/// in this class ever clears one.
/// </summary>
protected bool _isbackupuuid=false;

protected bool _isbackupname=false;

protected bool _isdescript=false;

protected bool _ispinyin=false;

protected bool _isbackupstatus=false;

protected bool _iscreatetime=false;

protected bool _isupdatetime=false;

#endregion Variables



#region Properties

public virtual string Backupuuid

{

get{ return _backupuuid; }

// The flag is set before the comparison, so assigning the value already stored, for example null
// to a fresh instance, still marks the field as set even though no event fires.
set {_isbackupuuid=true;

 if(value != _backupuuid)

{

 _backupuuid = value;

NotifyPropertyChanged("Backupuuid");

}

}



}

public virtual string BackupName

{

get{ return _backupname; }

set {_isbackupname=true;

 if(value != _backupname)

{

 _backupname = value;

NotifyPropertyChanged("BackupName");

}

}



}

public virtual string Descript

{

get{ return _descript; }

set {_isdescript=true;

 if(value != _descript)

{

 _descript = value;

NotifyPropertyChanged("Descript");

}

}



}

public virtual string pinyin

{

get{ return _pinyin; }

set {_ispinyin=true;

 if(value != _pinyin)

{

 _pinyin = value;

NotifyPropertyChanged("pinyin");

}

}



}

public virtual EBackupStatus BackupStatus

{

get{ return _backupstatus; }

set {_isbackupstatus=true;

 if(value != _backupstatus)

{

 _backupstatus = value;

NotifyPropertyChanged("BackupStatus");

}

}



}

public virtual DateTime CreateTime

{

get{ return _createtime; }

set {_iscreatetime=true;

 if(value != _createtime)

{

 _createtime = value;

NotifyPropertyChanged("CreateTime");

}

}



}

public virtual DateTime UpdateTime

{

get{ return _updatetime; }

set {_isupdatetime=true;

 if(value != _updatetime)

{

 _updatetime = value;

NotifyPropertyChanged("UpdateTime");

}

}



}



/// <summary>
/// The Is* properties are writable, so callers can clear or force a flag independently of the field
/// it tracks.
/// </summary>
public bool IsBackupuuid

{

get{ return _isbackupuuid; }

set{ _isbackupuuid = value;}

}



public bool IsBackupName

{

get{ return _isbackupname; }

set{ _isbackupname = value;}

}



public bool IsDescript

{

get{ return _isdescript; }

set{ _isdescript = value;}

}



public bool Ispinyin

{

get{ return _ispinyin; }

set{ _ispinyin = value;}

}



public bool IsBackupStatus

{

get{ return _isbackupstatus; }

set{ _isbackupstatus = value;}

}



public bool IsCreateTime

{

get{ return _iscreatetime; }

set{ _iscreatetime = value;}

}



public bool IsUpdateTime

{

get{ return _isupdatetime; }

set{ _isupdatetime = value;}

}



#endregion Properties

/// <summary>
/// Unlike the Backupuuid property, this neither marks IsBackupuuid nor raises PropertyChanged; the
/// other Set* methods behave the same way for their fields.
/// </summary>
public void SetBackupuuid(string backupuuid)

{

this._backupuuid= backupuuid;

}



public void SetBackupName(string backupname)

{

this._backupname= backupname;

}



public void SetDescript(string descript)

{

this._descript= descript;

}



public void Setpinyin(string pinyin)

{

this._pinyin= pinyin;

}



public void SetBackupStatus(EBackupStatus backupstatus)

{

this._backupstatus= backupstatus;

}



public void SetCreateTime(DateTime createtime)

{

this._createtime= createtime;

}



public void SetUpdateTime(DateTime updatetime)

{

this._updatetime= updatetime;

}



#region INotifyPropertyChanged 成员



public event PropertyChangedEventHandler PropertyChanged;



/// <summary>
/// With no subscribers the event is null and the call does nothing.
/// </summary>
protected void NotifyPropertyChanged(String info)

{

if (PropertyChanged != null)

{

PropertyChanged(this, new PropertyChangedEventArgs(info));

}

}

#endregion

/// <summary>
/// A null Backupuuid yields an empty string here, and GetHashCode and Equals use that value.
/// </summary>
public override string ToString()

{

 return Backupuuid == null ? string.Empty : Backupuuid.ToString();

}



/// <summary>
/// Every instance whose Backupuuid is null hashes the empty string, so all such instances share one
/// hash code and compare equal under Equals.
/// </summary>
public override int GetHashCode()

{

 return this.ToString().GetHashCode();

}



/// <summary>
/// Only instances of the same runtime type can be equal.
/// Equality compares string hash codes of Backupuuid, so two different IDs whose hashes collide
/// count as equal.
/// </summary>
public override bool Equals(object obj)

{

 // 如果传入的is为空，或者传入的is的类型不相同，则返回false

 if (obj == null || this.GetType() != obj.GetType())

 return false;



 // 相同类型则比较Hascode是否一致

 return this.GetHashCode() == obj.GetHashCode();

}

/// <summary>
/// Maps a column enum value to its name string; any value not listed reaches the default branch and
/// throws.
/// </summary>
public static string GetColumnString(EKRulesBackup column)

{

switch (column)

{

case EKRulesBackup.Backupuuid:

return "Backupuuid";

case EKRulesBackup.BackupName:

return "BackupName";

case EKRulesBackup.Descript:

return "Descript";

case EKRulesBackup.pinyin:

return "pinyin";

case EKRulesBackup.BackupStatus:

return "BackupStatus";

case EKRulesBackup.CreateTime:

return "CreateTime";

case EKRulesBackup.UpdateTime:

return "UpdateTime";

case EKRulesBackup.Ext1:

return "Ext1";

default: throw new Exception("无法识别。");

}}

/// <summary>
/// The copy is always a plain MKRulesBackupBase, even when called on a derived instance, so it
/// never equals a derived original because Equals compares runtime types. Values pass through the
/// property setters, so every Is* flag on the copy is true whatever the source's flags were, and
/// the new object starts with no PropertyChanged subscribers.
/// </summary>
public MKRulesBackupBase Copy()

{

MKRulesBackupBase entity = new MKRulesBackupBase();

entity.Backupuuid = this.Backupuuid;

entity.BackupName = this.BackupName;

entity.Descript = this.Descript;

entity.pinyin = this.pinyin;

entity.BackupStatus = this.BackupStatus;

entity.CreateTime = this.CreateTime;

entity.UpdateTime = this.UpdateTime;

return entity;

}

}

}
