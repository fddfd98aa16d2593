namespace Pro.Common.Time;

/// <summary>
/// Elapsed time is the stopwatch's run plus _elapsed, which holds a preset offset.
/// </summary>
public class Clock
{
	#region Properties

	/// <summary>
	/// Returns the running time elapsed since the instance was started
	/// </summary>
	public TimeSlice ElapsedTime
	{
		get => new TimeSlice(_stopwatch.ElapsedTicks) + _elapsed;
		set
		{
			var isRunning = IsRunning;
			// Stop zeroes both parts, so it must precede the assignment or the new value would be
			// wiped.
			Stop();
			_elapsed = value;
			// Restores the previous running state, with the stopwatch counting again from zero on
			// top of value.
			if (isRunning)
				Start();
		}
	}

	public bool IsRunning => _stopwatch.IsRunning;

	#endregion

	#region Constructors

	public Clock(bool autoStart = false)
	{
		if (autoStart)
			Start();
	}

	#endregion

	#region Public methods

	/// <summary>
	/// Start the internal timer.
	/// </summary>
	public void Start()
	{
		_stopwatch.Start();
	}

	/// <summary>
	/// Pauses the clock
	/// </summary>
	/// <returns>The current elapsed time</returns>
	public TimeSlice Pause()
	{
		// Unlike Stop, keeps the accumulated time; Start resumes from it.
		_stopwatch.Stop();
		return ElapsedTime;
	}

	/// <summary>
	/// Stops any running timers and resets the accumulated time to zero.
	/// </summary>
	/// <returns>Elapsed time before stopping</returns>
	public TimeSlice Stop()
	{
		TimeSlice elapsedTime = ElapsedTime;
		_stopwatch.Reset();
		_elapsed = TimeSlice.Zero;
		return elapsedTime;
	}

	/// <summary> Stops current timing duration, and starts new timer timing </summary>
	/// <returns>Elapsed time before Restart</returns>
	public TimeSlice Restart()
	{
		TimeSlice elapsedTime = ElapsedTime;
		// Keeps the clock running, unlike Stop, which leaves it halted.
		_stopwatch.Restart();
		_elapsed = TimeSlice.Zero;
		return elapsedTime;
	}

	#endregion

	#region Private variables

	/// <summary>
	/// Stopwatch ticks per second, held as a double.
	/// </summary>
	internal static readonly double Frequency = System.Diagnostics.Stopwatch.Frequency;
	private readonly System.Diagnostics.Stopwatch _stopwatch = new();

	private TimeSlice _elapsed = TimeSlice.Zero;

	#endregion
}
