/*
 * Holds the outcome of an operation: a state, an optional payload and a list of failures. A new
 * result starts as Success with no failures. The Fail overloads switch the state to Fail and
 * replace the failure list, and the Success overloads set the state and the data. Each of these
 * returns the same object, so calls can be chained.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Pro.BidShenma.Client.Controls
{
    public class Result<T> : IResult
    {
        private readonly List<ResultFail> _fails;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ResultState _state;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private T _data;

        public ResultState State
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _state;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _state = value;
        }

        /// <summary>
        /// Returns a fresh copy of the list, so changing the array does not change the result.
        /// </summary>
        public ResultFail[] Fails
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _fails.ToArray();
        }

        public T Data
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _data;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _data = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result<T> Fail(string message)
        {
            // Uses code 0 when only a message is given.
            return Fail(0, message);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result<T> Fail(int code, string message)
        {
            Fail(new ResultFail(code, message));
            return this;
        }

        /// <summary>
        /// Earlier failures are cleared first, so the list holds only this call's entries. Called
        /// with no arguments, it sets Fail with an empty list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result<T> Fail(params ResultFail[] fails)
        {
            State = ResultState.Fail;
            _fails.Clear();
            _fails.AddRange(fails);
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result<T> Success()
        {
            // Stores default(T), for example null for reference types or 0 for int, and this
            // overwrites any earlier Data.
            return Success(default);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result<T> Success(T data)
        {
            // Only State and Data change here, and the failure list is left as it is.
            State = ResultState.Success;
            Data = data;
            return this;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result()
        {
            _fails = new List<ResultFail>();
            _state = ResultState.Success;
        }
    }
}
