using System;

namespace Obberel.DI
{
    /// <summary>Versão do banco antes da atualização (0.0 quando ele acaba de ser criado) e a versão que ele passa a ter.</summary>
    public class DBEventArgs : EventArgs
    {
        public DBEventArgs(Version oldVersion, Version newVersion)
        {
            OldVersion = oldVersion;
            NewVersion = newVersion;
        }

        public Version OldVersion { get; }

        public Version NewVersion { get; }
    }
}
