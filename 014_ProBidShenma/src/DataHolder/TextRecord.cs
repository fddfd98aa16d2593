/*
 * Holds fifteen separate text values, each kept in its own private field and reached only through
 * a matching Get/Set method pair. No value depends on another, nothing is checked or converted on
 * the way in or out, and the methods may be called in any order. Every field starts as null until
 * its setter runs, so a getter called first returns null.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;
namespace DataHolder {

	/// <summary>
	/// There is no explicit constructor, so the default one creates an object with every field
	/// null; the class is internal, so only code in the same assembly can create or use it.
	/// </summary>
	internal class TextRecord {

		/// <summary>
		/// DebuggerBrowsableState.Never hides the field from debugger variable windows, so while
		/// debugging the stored values are seen by calling the getters rather than by expanding the
		/// object; every field below carries the same attribute.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string alphaText;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string betaText;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string gammaText;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string deltaText;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string epsilonText;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string zetaText;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string etaText;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string thetaText;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string iotaText;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string kappaText;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string lambdaText;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string muText;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string nuText;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string xiText;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string omicronText;

		/// <summary>
		/// NoInlining stops the JIT from inlining this method, so each read or write stays a real
		/// call even though the body is a single field access; SpecialName sets the metadata flag
		/// that marks the name as special to tools. Every accessor in the class carries both
		/// attributes.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public string GetAlphaText()
		{
			// Returns the stored reference as is, which may be null or empty, so callers must
			// handle both.
			return alphaText;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public void SetAlphaText(string value)
		{
			// Any string is stored without checks, including null and empty, and replaces the
			// previous value, so the last call wins.
			alphaText = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public string GetBetaText()
		{
			return betaText;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public void SetBetaText(string value)
		{
			betaText = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public string GetGammaText()
		{
			return gammaText;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public void SetGammaText(string value)
		{
			gammaText = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public string GetDeltaText()
		{
			return deltaText;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public void SetDeltaText(string value)
		{
			deltaText = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public string GetEpsilonText()
		{
			return epsilonText;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public void SetEpsilonText(string value)
		{
			epsilonText = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public string GetZetaText()
		{
			return zetaText;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public void SetZetaText(string value)
		{
			zetaText = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public string GetEtaText()
		{
			return etaText;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public void SetEtaText(string value)
		{
			etaText = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public string GetThetaText()
		{
			return thetaText;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public void SetThetaText(string value)
		{
			thetaText = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public string GetIotaText()
		{
			return iotaText;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public void SetIotaText(string value)
		{
			iotaText = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public string GetKappaText()
		{
			return kappaText;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public void SetKappaText(string value)
		{
			kappaText = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public string GetLambdaText()
		{
			return lambdaText;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public void SetLambdaText(string value)
		{
			lambdaText = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public string GetMuText()
		{
			return muText;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public void SetMuText(string value)
		{
			muText = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public string GetNuText()
		{
			return nuText;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public void SetNuText(string value)
		{
			nuText = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public string GetXiText()
		{
			return xiText;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public void SetXiText(string value)
		{
			xiText = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public string GetOmicronText()
		{
			// This returns null if SetOmicronText was never called on this instance.
			return omicronText;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public void SetOmicronText(string value)
		{
			// No lock guards this write or any other field, so when several threads share one
			// instance, coordinating their reads and writes is up to the callers.
			omicronText = value;
		}
	}
}
