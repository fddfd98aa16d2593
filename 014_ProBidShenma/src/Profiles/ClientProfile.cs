/*
 * Holds fifteen text attributes of a client profile as private string fields. Each field is read
 * and written through a pair of same-named methods: the parameterless overload returns the field
 * and the one-argument overload replaces it. No setter validates, trims or copies its input, so
 * null, empty or repeated values are stored as given and returned unchanged. A field that was
 * never set reads as null. There is no required call order and no state shared beyond the
 * instance's own fields.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace Profiles
{
	/// <summary>
	/// Internal, so only code in the same assembly can use it; there is no locking, so concurrent
	/// writers to one field leave whichever value was written last.
	/// </summary>
	internal class ClientProfile
	{
		/// <summary>
		/// Hides the field from debugger variable windows, as on every field here; its value is
		/// still reachable by calling the matching getter.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string username;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string displayName;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string email;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string region;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string locale;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string timeZone;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string avatarUrl;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string biography;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string nickname;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string phoneNumber;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string department;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string jobTitle;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string company;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string website;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string address;

		/// <summary>
		/// Accessors are method overloads rather than properties, so callers write Username() to
		/// read and Username(x) to write; NoInlining keeps each call as a real frame for stack
		/// traces and profilers.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string Username()
		{
			return username;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Username(string value)
		{
			// Stores the given reference directly and discards the previous value, with no history
			// kept.
			username = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string DisplayName()
		{
			return displayName;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void DisplayName(string value)
		{
			displayName = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string Email()
		{
			return email;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Email(string value)
		{
			email = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string Region()
		{
			return region;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Region(string value)
		{
			region = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string Locale()
		{
			return locale;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Locale(string value)
		{
			locale = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string TimeZone()
		{
			return timeZone;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void TimeZone(string value)
		{
			timeZone = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string AvatarUrl()
		{
			return avatarUrl;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void AvatarUrl(string value)
		{
			// Accepted as plain text with no URL parsing, so malformed or relative values are kept
			// as given.
			avatarUrl = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string Biography()
		{
			return biography;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Biography(string value)
		{
			biography = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string Nickname()
		{
			return nickname;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Nickname(string value)
		{
			nickname = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string PhoneNumber()
		{
			return phoneNumber;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void PhoneNumber(string value)
		{
			phoneNumber = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string Department()
		{
			return department;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Department(string value)
		{
			department = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string JobTitle()
		{
			return jobTitle;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void JobTitle(string value)
		{
			jobTitle = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string Company()
		{
			return company;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Company(string value)
		{
			company = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string Website()
		{
			return website;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Website(string value)
		{
			// Like AvatarUrl, not checked as a URL.
			website = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string Address()
		{
			return address;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Address(string value)
		{
			// Free text with no format rules; a null argument clears the address back to its unset
			// state.
			address = value;
		}
	}
}
