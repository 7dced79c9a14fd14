// Substituto do provider ADO.NET do SAP HANA (Sap.Data.Hana): a cópia em lote que o provider SAP HANA do linq2db
// procura no assembly. Grava as linhas do leitor na tabela de destino, um INSERT por linha, na conexão dada.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Sap.Data.Hana
{
    [Flags]
    public enum HanaBulkCopyOptions
    {
        Default = 0,
        KeepIdentity = 1,
        TableLock = 2,
        UseInternalTransaction = 4
    }

    public sealed class HanaBulkCopyColumnMapping
    {
        public HanaBulkCopyColumnMapping(int sourceOrdinal, string destinationColumn)
        {
            SourceOrdinal = sourceOrdinal;
            DestinationColumn = destinationColumn;
        }

        public int SourceOrdinal { get; }
        public string DestinationColumn { get; }
    }

    public sealed class HanaBulkCopyColumnMappingCollection : List<HanaBulkCopyColumnMapping>
    {
        public new HanaBulkCopyColumnMapping Add(HanaBulkCopyColumnMapping mapping)
        {
            base.Add(mapping);
            return mapping;
        }
    }

    public sealed class HanaRowsCopiedEventArgs : EventArgs
    {
        public HanaRowsCopiedEventArgs(long rowsCopied)
        {
            RowsCopied = rowsCopied;
        }

        public long RowsCopied { get; }
        public bool Abort { get; set; }
    }

    public delegate void HanaRowsCopiedEventHandler(object sender, HanaRowsCopiedEventArgs e);

    public sealed class HanaBulkCopy : IDisposable
    {
        private readonly HanaConnection _connection;
        private readonly HanaTransaction _transaction;

        /// <summary>
        /// The options argument is never read in this stub, so KeepIdentity, TableLock and
        /// UseInternalTransaction change nothing here, unlike the SAP HANA provider, which applies
        /// them to the copy.
        /// </summary>
        public HanaBulkCopy(HanaConnection connection, HanaBulkCopyOptions options, HanaTransaction transaction)
        {
            _connection = connection;
            _transaction = transaction;
        }

        /// <summary>
        /// This stub never reads BatchSize: WriteToServer sends each row as its own INSERT, unlike
        /// the SAP HANA provider, which sends rows to the server in batches of this size.
        /// </summary>
        public int BatchSize { get; set; }
        public int BulkCopyTimeout { get; set; } = 30;
        public int NotifyAfter { get; set; }
        public string DestinationTableName { get; set; }
        public HanaBulkCopyColumnMappingCollection ColumnMappings { get; } = new HanaBulkCopyColumnMappingCollection();

        public event HanaRowsCopiedEventHandler HanaRowsCopied;

        public void WriteToServer(IDataReader reader)
        {
            var mapeamento = ColumnMappings.Count > 0
                ? ColumnMappings.ToList()
                : Enumerable.Range(0, reader.FieldCount).Select(i => new HanaBulkCopyColumnMapping(i, reader.GetName(i))).ToList();
            var sql = $"INSERT INTO {DestinationTableName} ({string.Join(", ", mapeamento.Select(m => m.DestinationColumn.StartsWith("\"") ? m.DestinationColumn : "\"" + m.DestinationColumn + "\""))}) VALUES ({string.Join(", ", mapeamento.Select(_ => "?"))})";
            long copiadas = 0;
            while (reader.Read())
            {
                using (var cmd = new HanaCommand(sql, _connection) { CommandTimeout = BulkCopyTimeout, Transaction = _transaction })
                {
                    foreach (var m in mapeamento) cmd.Parameters.Add(new HanaParameter { Value = reader.GetValue(m.SourceOrdinal) });
                    cmd.ExecuteNonQuery();
                }
                copiadas++;
                if (NotifyAfter > 0 && copiadas % NotifyAfter == 0 && HanaRowsCopied != null)
                {
                    var args = new HanaRowsCopiedEventArgs(copiadas);
                    HanaRowsCopied(this, args);
                    if (args.Abort) return;
                }
            }
        }

        public Task WriteToServerAsync(IDataReader reader, CancellationToken cancellationToken)
        {
            WriteToServer(reader);
            return Task.CompletedTask;
        }

        public void Dispose() { }
    }
}
