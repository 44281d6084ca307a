namespace Obveza.VisualEnergy4.Definitions.Remoting
{
    using System;

    /// <summary>
    /// A communication server (eBus master) registered for a project.
    /// </summary>
    public class RegisteredServer
    {
        /// <summary>
        /// The name of the Windows service that runs the communication server.
        /// </summary>
        public const string ServiceName = "Obveza.VisualEnergy4.CommunicationServer";

        public RegisteredServer()
        {
        }

        public RegisteredServer(string machineName, string displayName, int port)
        {
            MachineName = machineName;
            DisplayName = displayName;
            Port = port;
            Guid = Guid.NewGuid();
        }

        public bool AutoUpdate { get; set; }

        public string Certificate { get; set; }

        public DateTime Changed { get; set; }

        public string ChangedBy { get; set; }

        public DateTime Created { get; set; }

        public string DisplayName { get; set; }

        public Guid Guid { get; set; }

        public string MachineName { get; set; }

        public int MasterIndex { get; set; }

        public string MsmqName { get; set; }

        public int Port { get; set; }

        public Guid ProjectId { get; set; }

        public string Protocol { get; set; }

        public Guid RegistrationId { get; set; }

        /// <summary>
        /// Machine and port, e.g. "server01:9001": the key of the server in the tree.
        /// </summary>
        public string ServerName
        {
            get { return MachineName + ":" + Port; }
        }

        public int Timeout { get; set; }

        public override string ToString()
        {
            return DisplayName;
        }
    }
}
