/*
 * Groups one or more ICommand objects with the DbConnection they run on, an MDBTaskCancle
 * instance, an optional DBNonQueryCallBack and three progress flags that all start false. Both
 * constructors refuse a null connection and give the batch a fresh id from IdGenerator.CreateId()
 * as its description. ToString, hashing and equality all follow that description string.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;

using System.Data.Common;
using System.Runtime.CompilerServices;
using Pro.BidSqlite;
using IMHbNLJ4QR1sjNQZfe;

namespace Query
{
    internal class SqliteCommandBatch
    {
        private string description;
        private DbConnection connection;
        private MDBTaskCancle cancellation;
        private List<ICommand> commands;
        public DBNonQueryCallBack NonQueryCallback;
        private bool isPrepared;
        private bool isExecuting;
        private bool isFinished;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal SqliteCommandBatch(DbConnection connection, List<ICommand> commands)
        {
            
            Startup.Bootstrap.Initialize();
            description = string.Empty;
            this.connection = null;
            cancellation = new MDBTaskCancle();
            this.commands = new List<ICommand>();
            NonQueryCallback = null;
            isPrepared = false;
            isExecuting = false;
            isFinished = false;
            // The fields above are already at their defaults, so a null connection throws before
            // any id or command is stored.
            if (connection == null)
                throw new Exception(Messages.ygfESYh38R(2714));
            description = IdGeneration.IdGenerator.CreateId();
            this.connection = connection;
            // Copies the caller's command references into the batch's own list, so later changes
            // to the passed list don't reach the batch; a null list makes AddRange throw.
            this.Commands.AddRange(commands);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal SqliteCommandBatch(DbConnection connection, ICommand command)
        {
            
            Startup.Bootstrap.Initialize();
            description = string.Empty;
            this.connection = null;
            cancellation = new MDBTaskCancle();
            commands = new List<ICommand>();
            NonQueryCallback = null;
            isPrepared = false;
            isExecuting = false;
            isFinished = false;
            if (connection == null)
                throw new Exception(Messages.ygfESYh38R(2714));
            description = IdGeneration.IdGenerator.CreateId();
            this.connection = connection;
            // Unlike the list constructor, this adds the command as one element without checking
            // it for null.
            this.Commands.Add(command);
        }

        public string Description
        {
            get => this.description;
            set => this.description = value;
        }

        /// <summary>
        /// Reads through the current Connection on each call, so it throws if Connection has since
        /// been set to null.
        /// </summary>
        public string DataSource => this.connection.DataSource;

        public MDBTaskCancle Cancellation
        {
            get => this.cancellation;
            set => this.cancellation = value;
        }

        public DbConnection Connection
        {
            get => this.connection;
            set => this.connection = value;
        }

        public List<ICommand> Commands
        {
            get => this.commands;
            set => this.commands = value;
        }

        internal bool IsPrepared
        {
            get => this.isPrepared;
            set => this.isPrepared = value;
        }

        internal bool IsExecuting
        {
            get => this.isExecuting;
            set => this.isExecuting = value;
        }

        internal bool IsFinished
        {
            get => this.isFinished;
            set => this.isFinished = value;
        }

        public EQueryState State { get; set; }

        public override string ToString() => this.description;

        /// <summary>
        /// The hash comes from Description, so setting Description changes it.
        /// </summary>
        public override int GetHashCode() => this.ToString().GetHashCode();

        public override bool Equals(object o)
        {
            // Requires the exact runtime type resolved from the handle; a subclass of that type
            // does not match.
            if (o == null || Type.GetTypeFromHandle(Metadata.MetadataResolver.GetTypeHandle(33554447)) != o.GetType())
                return false;
            return this.GetHashCode() == o.GetHashCode();
        }
    }
}
