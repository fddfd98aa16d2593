/*
 * Holds a grid of string settings on a change-notifying model, each slot addressed by a two-digit
 * suffix, as an independent main string, a Backup string and a ColumnState Tag. Every setter here
 * runs the same steps: compare the incoming value with the stored one, and on a difference raise
 * that property's own Changed flag, store the value, then raise NotifyPropertyChanged with the
 * property's exact name. Equal assignments do nothing at all, so listeners only hear about real
 * changes. None of these setters clears a Changed flag, so each flag records that a change
 * happened at some point and not that one is pending.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Pro.Model.Shenma
{
    public partial class MAdvancedGolden : INotifyPropertyChanged
	{
		/// <summary>
		/// Main string of slot 12; its getter returns the stored field directly with no fallback,
		/// so it can hand back null if nothing was ever assigned.
		/// </summary>
		public string Subdescription12
		{
			// NoInlining keeps this accessor as its own method call rather than letting the JIT
			// fold it into callers; every accessor in this file carries the same attribute, and
			// new ones should follow suit.
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.subdescription12;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// String != compares contents, not references, so assigning an equal string built
				// elsewhere is a no-op. Example: stored "abc", assign new string("abc") and no
				// flag or event results; stored null, assign "" and the change is taken, because
				// null and empty differ.
				if (value != this.subdescription12)
				{
					// The flag is raised before the field is stored and before the notification,
					// so a PropertyChanged handler already sees both the new value and the raised
					// flag when it reads the object back.
					this.subdescription12Changed = true;
					this.subdescription12 = value;
					// The literal must match the property name character for character; a typo
					// compiles fine but listeners bound to "Subdescription12" would never be told
					// of the change.
					this.NotifyPropertyChanged("Subdescription12");
				}
			}
		}

		/// <summary>
		/// Backup string for slot 12, stored separately from Subdescription12; writing one never
		/// touches the other or its flag.
		/// </summary>
		public string Subdescription12Backup
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.subdescription12Backup;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Same value-equality guard as the main string, so reassigning the current backup
				// text leaves subdescription12BackupChanged untouched and raises no event.
				if (value != this.subdescription12Backup)
				{
					this.subdescription12BackupChanged = true;
					this.subdescription12Backup = value;
					this.NotifyPropertyChanged("Subdescription12Backup");
				}
			}
		}

		/// <summary>
		/// ColumnState tag for slot 12; the guard compares enum values by their underlying number.
		/// </summary>
		public Pro.Model.Enum.ShenmaEnum.ColumnState Subdescription12Tag
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.subdescription12Tag;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Example: tag holds some state X, assigning X again skips the block, while
				// assigning any other member sets subdescription12TagChanged, stores it and raises
				// "Subdescription12Tag".
				if (value != this.subdescription12Tag)
				{
					this.subdescription12TagChanged = true;
					this.subdescription12Tag = value;
					this.NotifyPropertyChanged("Subdescription12Tag");
				}
			}
		}

		/// <summary>
		/// Slot 13 repeats the slot 12 triple: value, Backup and Tag, each with its own field, flag
		/// and event name.
		/// </summary>
		public string Subdescription13
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.subdescription13;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (value != this.subdescription13)
				{
					this.subdescription13Changed = true;
					this.subdescription13 = value;
					this.NotifyPropertyChanged("Subdescription13");
				}
			}
		}

		/// <summary>
		/// Because the Backup setter is independent of Subdescription13, copying the main value
		/// into it is a separate assignment that raises its own "Subdescription13Backup" event.
		/// </summary>
		public string Subdescription13Backup
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.subdescription13Backup;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (value != this.subdescription13Backup)
				{
					this.subdescription13BackupChanged = true;
					this.subdescription13Backup = value;
					this.NotifyPropertyChanged("Subdescription13Backup");
				}
			}
		}

		/// <summary>
		/// Tag for slot 13; like every Tag here it is a value type, so its field can never be null
		/// and its default is the enum's zero member.
		/// </summary>
		public Pro.Model.Enum.ShenmaEnum.ColumnState Subdescription13Tag
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.subdescription13Tag;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (value != this.subdescription13Tag)
				{
					this.subdescription13TagChanged = true;
					this.subdescription13Tag = value;
					this.NotifyPropertyChanged("Subdescription13Tag");
				}
			}
		}

		/// <summary>
		/// The slot numbering jumps from 13 to 21 here; code that builds these property names from
		/// row and column digits must use the same two-digit suffixes.
		/// </summary>
		public string Subdescription21
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.subdescription21;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (value != this.subdescription21)
				{
					this.subdescription21Changed = true;
					this.subdescription21 = value;
					this.NotifyPropertyChanged("Subdescription21");
				}
			}
		}

		public string Subdescription21Backup
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.subdescription21Backup;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (value != this.subdescription21Backup)
				{
					this.subdescription21BackupChanged = true;
					this.subdescription21Backup = value;
					this.NotifyPropertyChanged("Subdescription21Backup");
				}
			}
		}

		/// <summary>
		/// Tag for slot 21; it changes only through this setter and flags only itself, leaving
		/// Subdescription21 and its Backup alone.
		/// </summary>
		public Pro.Model.Enum.ShenmaEnum.ColumnState Subdescription21Tag
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.subdescription21Tag;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (value != this.subdescription21Tag)
				{
					this.subdescription21TagChanged = true;
					this.subdescription21Tag = value;
					this.NotifyPropertyChanged("Subdescription21Tag");
				}
			}
		}

		/// <summary>
		/// Slot 22 triple, identical in behaviour to slot 21; a change to one slot's members never
		/// raises events for another slot.
		/// </summary>
		public string Subdescription22
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.subdescription22;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (value != this.subdescription22)
				{
					this.subdescription22Changed = true;
					this.subdescription22 = value;
					this.NotifyPropertyChanged("Subdescription22");
				}
			}
		}

		/// <summary>
		/// Backup for slot 22; only a real text difference reaches the flag and the notify call.
		/// </summary>
		public string Subdescription22Backup
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.subdescription22Backup;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (value != this.subdescription22Backup)
				{
					this.subdescription22BackupChanged = true;
					this.subdescription22Backup = value;
					this.NotifyPropertyChanged("Subdescription22Backup");
				}
			}
		}

		/// <summary>
		/// Tag for slot 22, notified under the name "Subdescription22Tag".
		/// </summary>
		public Pro.Model.Enum.ShenmaEnum.ColumnState Subdescription22Tag
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.subdescription22Tag;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (value != this.subdescription22Tag)
				{
					this.subdescription22TagChanged = true;
					this.subdescription22Tag = value;
					this.NotifyPropertyChanged("Subdescription22Tag");
				}
			}
		}

		/// <summary>
		/// Slot 23 main string; an edit that restores the earlier text still counts as a change and
		/// leaves the flag raised, since the flag is only ever set here.
		/// </summary>
		public string Subdescription23
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.subdescription23;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (value != this.subdescription23)
				{
					this.subdescription23Changed = true;
					this.subdescription23 = value;
					this.NotifyPropertyChanged("Subdescription23");
				}
			}
		}

		/// <summary>
		/// Backup for slot 23 with the same compare, flag, store and notify order as the main
		/// value.
		/// </summary>
		public string Subdescription23Backup
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.subdescription23Backup;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (value != this.subdescription23Backup)
				{
					this.subdescription23BackupChanged = true;
					this.subdescription23Backup = value;
					this.NotifyPropertyChanged("Subdescription23Backup");
				}
			}
		}

		/// <summary>
		/// Tag for slot 23; repeated assignments of the same state produce no events.
		/// </summary>
		public Pro.Model.Enum.ShenmaEnum.ColumnState Subdescription23Tag
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.subdescription23Tag;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (value != this.subdescription23Tag)
				{
					this.subdescription23TagChanged = true;
					this.subdescription23Tag = value;
					this.NotifyPropertyChanged("Subdescription23Tag");
				}
			}
		}

		/// <summary>
		/// Slot 31 begins the next row of the Subdescription grid, which holds 31, 32 and 33 here.
		/// </summary>
		public string Subdescription31
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.subdescription31;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (value != this.subdescription31)
				{
					this.subdescription31Changed = true;
					this.subdescription31 = value;
					this.NotifyPropertyChanged("Subdescription31");
				}
			}
		}

		/// <summary>
		/// Backup for slot 31; a handler that writes back into this property from inside its own
		/// event is stopped by the equality guard once the value matches, so it does not loop.
		/// </summary>
		public string Subdescription31Backup
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.subdescription31Backup;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (value != this.subdescription31Backup)
				{
					this.subdescription31BackupChanged = true;
					this.subdescription31Backup = value;
					this.NotifyPropertyChanged("Subdescription31Backup");
				}
			}
		}

		/// <summary>
		/// Tag for slot 31, paired by name with subdescription31TagChanged.
		/// </summary>
		public Pro.Model.Enum.ShenmaEnum.ColumnState Subdescription31Tag
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.subdescription31Tag;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (value != this.subdescription31Tag)
				{
					this.subdescription31TagChanged = true;
					this.subdescription31Tag = value;
					this.NotifyPropertyChanged("Subdescription31Tag");
				}
			}
		}

		/// <summary>
		/// Slot 32 main string, raising "Subdescription32" on a real change.
		/// </summary>
		public string Subdescription32
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.subdescription32;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (value != this.subdescription32)
				{
					this.subdescription32Changed = true;
					this.subdescription32 = value;
					this.NotifyPropertyChanged("Subdescription32");
				}
			}
		}

		/// <summary>
		/// Backup for slot 32; its flag is separate from the main value's flag, so code checking
		/// for edits has to inspect both.
		/// </summary>
		public string Subdescription32Backup
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.subdescription32Backup;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (value != this.subdescription32Backup)
				{
					this.subdescription32BackupChanged = true;
					this.subdescription32Backup = value;
					this.NotifyPropertyChanged("Subdescription32Backup");
				}
			}
		}

		/// <summary>
		/// Tag for slot 32, same guarded pattern as the other Tag setters.
		/// </summary>
		public Pro.Model.Enum.ShenmaEnum.ColumnState Subdescription32Tag
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.subdescription32Tag;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (value != this.subdescription32Tag)
				{
					this.subdescription32TagChanged = true;
					this.subdescription32Tag = value;
					this.NotifyPropertyChanged("Subdescription32Tag");
				}
			}
		}

		/// <summary>
		/// Slot 33 ends the Subdescription properties in this file; the same triple layout follows
		/// for SubdestinationUrl.
		/// </summary>
		public string Subdescription33
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.subdescription33;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (value != this.subdescription33)
				{
					this.subdescription33Changed = true;
					this.subdescription33 = value;
					this.NotifyPropertyChanged("Subdescription33");
				}
			}
		}

		/// <summary>
		/// Backup for slot 33, notified as "Subdescription33Backup".
		/// </summary>
		public string Subdescription33Backup
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.subdescription33Backup;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (value != this.subdescription33Backup)
				{
					this.subdescription33BackupChanged = true;
					this.subdescription33Backup = value;
					this.NotifyPropertyChanged("Subdescription33Backup");
				}
			}
		}

		/// <summary>
		/// Tag for slot 33, compared by enum value before anything is written.
		/// </summary>
		public Pro.Model.Enum.ShenmaEnum.ColumnState Subdescription33Tag
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.subdescription33Tag;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (value != this.subdescription33Tag)
				{
					this.subdescription33TagChanged = true;
					this.subdescription33Tag = value;
					this.NotifyPropertyChanged("Subdescription33Tag");
				}
			}
		}

		/// <summary>
		/// SubdestinationUrl slots reuse the Subdescription layout, starting at 11. The value is
		/// stored as plain text with no URL parsing or checks, so any string, including null or
		/// empty, is accepted.
		/// </summary>
		public string SubdestinationUrl11
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.subdestinationUrl11;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Example: stored "a", assign "a " and the trailing space makes it a change; no
				// trimming or case folding happens before the compare.
				if (value != this.subdestinationUrl11)
				{
					this.subdestinationUrl11Changed = true;
					this.subdestinationUrl11 = value;
					this.NotifyPropertyChanged("SubdestinationUrl11");
				}
			}
		}

		/// <summary>
		/// Backup for URL slot 11, independent of SubdestinationUrl11.
		/// </summary>
		public string SubdestinationUrl11Backup
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.subdestinationUrl11Backup;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (value != this.subdestinationUrl11Backup)
				{
					this.subdestinationUrl11BackupChanged = true;
					this.subdestinationUrl11Backup = value;
					this.NotifyPropertyChanged("SubdestinationUrl11Backup");
				}
			}
		}

		/// <summary>
		/// Tag for URL slot 11, raising "SubdestinationUrl11Tag" on a change.
		/// </summary>
		public Pro.Model.Enum.ShenmaEnum.ColumnState SubdestinationUrl11Tag
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.subdestinationUrl11Tag;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Only a different ColumnState passes this guard; the flag, field and event follow
				// in that order.
				if (value != this.subdestinationUrl11Tag)
				{
					this.subdestinationUrl11TagChanged = true;
					this.subdestinationUrl11Tag = value;
					this.NotifyPropertyChanged("SubdestinationUrl11Tag");
				}
			}
		}

		/// <summary>
		/// URL slot 12 main string, the same guarded setter as slot 11.
		/// </summary>
		public string SubdestinationUrl12
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.subdestinationUrl12;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (value != this.subdestinationUrl12)
				{
					this.subdestinationUrl12Changed = true;
					this.subdestinationUrl12 = value;
					this.NotifyPropertyChanged("SubdestinationUrl12");
				}
			}
		}

		/// <summary>
		/// Backup for URL slot 12; listeners must subscribe to "SubdestinationUrl12Backup" to hear
		/// about it.
		/// </summary>
		public string SubdestinationUrl12Backup
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.subdestinationUrl12Backup;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (value != this.subdestinationUrl12Backup)
				{
					this.subdestinationUrl12BackupChanged = true;
					this.subdestinationUrl12Backup = value;
					this.NotifyPropertyChanged("SubdestinationUrl12Backup");
				}
			}
		}

		/// <summary>
		/// Tag for URL slot 12.
		/// </summary>
		public Pro.Model.Enum.ShenmaEnum.ColumnState SubdestinationUrl12Tag
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.subdestinationUrl12Tag;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (value != this.subdestinationUrl12Tag)
				{
					this.subdestinationUrl12TagChanged = true;
					this.subdestinationUrl12Tag = value;
					this.NotifyPropertyChanged("SubdestinationUrl12Tag");
				}
			}
		}

		/// <summary>
		/// URL slot 13 main string, the last of the first URL row.
		/// </summary>
		public string SubdestinationUrl13
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.subdestinationUrl13;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (value != this.subdestinationUrl13)
				{
					this.subdestinationUrl13Changed = true;
					this.subdestinationUrl13 = value;
					this.NotifyPropertyChanged("SubdestinationUrl13");
				}
			}
		}

		/// <summary>
		/// Backup for URL slot 13, notified under its own name.
		/// </summary>
		public string SubdestinationUrl13Backup
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.subdestinationUrl13Backup;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (value != this.subdestinationUrl13Backup)
				{
					this.subdestinationUrl13BackupChanged = true;
					this.subdestinationUrl13Backup = value;
					this.NotifyPropertyChanged("SubdestinationUrl13Backup");
				}
			}
		}

		/// <summary>
		/// Tag for URL slot 13, with its own Changed flag.
		/// </summary>
		public Pro.Model.Enum.ShenmaEnum.ColumnState SubdestinationUrl13Tag
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.subdestinationUrl13Tag;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (value != this.subdestinationUrl13Tag)
				{
					this.subdestinationUrl13TagChanged = true;
					this.subdestinationUrl13Tag = value;
					this.NotifyPropertyChanged("SubdestinationUrl13Tag");
				}
			}
		}

		/// <summary>
		/// URL slot 21 starts the second URL row; the numbering matches the Subdescription grid.
		/// </summary>
		public string SubdestinationUrl21
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.subdestinationUrl21;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (value != this.subdestinationUrl21)
				{
					this.subdestinationUrl21Changed = true;
					this.subdestinationUrl21 = value;
					this.NotifyPropertyChanged("SubdestinationUrl21");
				}
			}
		}

		/// <summary>
		/// Backup for URL slot 21; equal text leaves subdestinationUrl21BackupChanged as it was.
		/// </summary>
		public string SubdestinationUrl21Backup
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.subdestinationUrl21Backup;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (value != this.subdestinationUrl21Backup)
				{
					this.subdestinationUrl21BackupChanged = true;
					this.subdestinationUrl21Backup = value;
					this.NotifyPropertyChanged("SubdestinationUrl21Backup");
				}
			}
		}

		/// <summary>
		/// Tag for URL slot 21.
		/// </summary>
		public Pro.Model.Enum.ShenmaEnum.ColumnState SubdestinationUrl21Tag
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.subdestinationUrl21Tag;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (value != this.subdestinationUrl21Tag)
				{
					this.subdestinationUrl21TagChanged = true;
					this.subdestinationUrl21Tag = value;
					this.NotifyPropertyChanged("SubdestinationUrl21Tag");
				}
			}
		}

		/// <summary>
		/// URL slot 22 main string.
		/// </summary>
		public string SubdestinationUrl22
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.subdestinationUrl22;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (value != this.subdestinationUrl22)
				{
					this.subdestinationUrl22Changed = true;
					this.subdestinationUrl22 = value;
					this.NotifyPropertyChanged("SubdestinationUrl22");
				}
			}
		}

		/// <summary>
		/// Backup for URL slot 22.
		/// </summary>
		public string SubdestinationUrl22Backup
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.subdestinationUrl22Backup;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (value != this.subdestinationUrl22Backup)
				{
					this.subdestinationUrl22BackupChanged = true;
					this.subdestinationUrl22Backup = value;
					this.NotifyPropertyChanged("SubdestinationUrl22Backup");
				}
			}
		}

		/// <summary>
		/// Tag for URL slot 22, compared by enum value.
		/// </summary>
		public Pro.Model.Enum.ShenmaEnum.ColumnState SubdestinationUrl22Tag
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.subdestinationUrl22Tag;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (value != this.subdestinationUrl22Tag)
				{
					this.subdestinationUrl22TagChanged = true;
					this.subdestinationUrl22Tag = value;
					this.NotifyPropertyChanged("SubdestinationUrl22Tag");
				}
			}
		}

		/// <summary>
		/// URL slot 23 main string, the last of the second URL row.
		/// </summary>
		public string SubdestinationUrl23
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.subdestinationUrl23;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (value != this.subdestinationUrl23)
				{
					this.subdestinationUrl23Changed = true;
					this.subdestinationUrl23 = value;
					this.NotifyPropertyChanged("SubdestinationUrl23");
				}
			}
		}

		/// <summary>
		/// Backup for URL slot 23.
		/// </summary>
		public string SubdestinationUrl23Backup
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.subdestinationUrl23Backup;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (value != this.subdestinationUrl23Backup)
				{
					this.subdestinationUrl23BackupChanged = true;
					this.subdestinationUrl23Backup = value;
					this.NotifyPropertyChanged("SubdestinationUrl23Backup");
				}
			}
		}

		/// <summary>
		/// Tag for URL slot 23.
		/// </summary>
		public Pro.Model.Enum.ShenmaEnum.ColumnState SubdestinationUrl23Tag
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.subdestinationUrl23Tag;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (value != this.subdestinationUrl23Tag)
				{
					this.subdestinationUrl23TagChanged = true;
					this.subdestinationUrl23Tag = value;
					this.NotifyPropertyChanged("SubdestinationUrl23Tag");
				}
			}
		}

		/// <summary>
		/// URL slot 31 starts the third URL row.
		/// </summary>
		public string SubdestinationUrl31
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.subdestinationUrl31;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (value != this.subdestinationUrl31)
				{
					this.subdestinationUrl31Changed = true;
					this.subdestinationUrl31 = value;
					this.NotifyPropertyChanged("SubdestinationUrl31");
				}
			}
		}

		/// <summary>
		/// Backup for URL slot 31, set and flagged apart from the main value.
		/// </summary>
		public string SubdestinationUrl31Backup
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.subdestinationUrl31Backup;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (value != this.subdestinationUrl31Backup)
				{
					this.subdestinationUrl31BackupChanged = true;
					this.subdestinationUrl31Backup = value;
					this.NotifyPropertyChanged("SubdestinationUrl31Backup");
				}
			}
		}

		/// <summary>
		/// Tag for URL slot 31.
		/// </summary>
		public Pro.Model.Enum.ShenmaEnum.ColumnState SubdestinationUrl31Tag
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.subdestinationUrl31Tag;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (value != this.subdestinationUrl31Tag)
				{
					this.subdestinationUrl31TagChanged = true;
					this.subdestinationUrl31Tag = value;
					this.NotifyPropertyChanged("SubdestinationUrl31Tag");
				}
			}
		}

		/// <summary>
		/// URL slot 32 main string; unlike the other slots here, it has no Backup or Tag property
		/// alongside it in this file.
		/// </summary>
		public string SubdestinationUrl32
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.subdestinationUrl32;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Same string value-equality guard as every other setter; null to null is treated
				// as no change and raises nothing.
				if (value != this.subdestinationUrl32)
				{
					this.subdestinationUrl32Changed = true;
					this.subdestinationUrl32 = value;
					// The event fires last, after the flag and field are set, so a handler that
					// throws leaves the new value and the raised flag in place.
					this.NotifyPropertyChanged("SubdestinationUrl32");
				}
			}
		}
	}
}
