using System;
using System.Collections.Generic;
using System.Data;
using Obberel.DI.SqlDialects;

namespace Obberel.DI
{
    /// <summary>
    /// Conexão e transação correntes da thread, por nome. Um GetTrans dentro de outro do mesmo nome usa a mesma
    /// conexão e a mesma transação; a transação só é confirmada quando todos os níveis que a pedem chamam Complete.
    /// isFreeTrans abre uma conexão própria, fora da corrente.
    /// </summary>
    public class TransManager : IDisposable
    {
        /// <summary>
        /// ThreadStatic gives each thread its own map. It is null on a thread until that thread's
        /// first GetTrans, so every use needs ?. or ??=.
        /// </summary>
        [ThreadStatic]
        private static Dictionary<string, TransManager> _correntes;

        private readonly TransManager _raiz;
        private TransManager _anterior;
        private readonly bool _naTransacaoDaRaiz;
        private readonly string _nome;
        private bool _completo;
        private bool _falhou;
        private bool _encerrado;

        /// <summary>
        /// Root level. It opens the connection if it is not already open and owns the transaction
        /// it begins. Its Dispose commits or rolls back, then disposes the connection.
        /// </summary>
        private TransManager(string name, IDbConnection connection, bool inTransaction)
        {
            _nome = name;
            Connection = connection;
            if (connection.State != ConnectionState.Open) connection.Open();
            // Dentro de um TransactionScope a conexão já entra na transação dele.
            if (inTransaction && System.Transactions.Transaction.Current == null) Transaction = connection.BeginTransaction();
        }

        /// <summary>
        /// Nested level. It shares the root's connection and transaction and never commits, rolls
        /// back or disposes them.
        /// </summary>
        private TransManager(TransManager raiz, bool inTransaction)
        {
            _raiz = raiz;
            _naTransacaoDaRaiz = inTransaction;
            _nome = raiz._nome;
            Connection = raiz.Connection;
            Transaction = raiz.Transaction;
        }

        public IDbConnection Connection { get; }

        public IDbTransaction Transaction { get; }

        /// <summary>Transação corrente da thread com o nome dado, ou null.</summary>
        public static TransManager Current(string name = "default")
        {
            TransManager trans = null;
            _correntes?.TryGetValue(name, out trans);
            return trans;
        }

        public static TransManager GetTrans(string name = "default", bool inTransaction = true, bool isFreeTrans = false)
        {
            var corrente = isFreeTrans ? null : Current(name);
            // The current level is reused when it already has a transaction, when none is wanted,
            // or when an ambient TransactionScope covers the connection. A current level without a
            // transaction, asked for one, is covered by a new root instead.
            if (corrente != null && (corrente.Transaction != null || !inTransaction || System.Transactions.Transaction.Current != null))
                return new TransManager(corrente, inTransaction);

            // O nível que abre a transação sobre um sem transação passa a ser o corrente até o seu Dispose.
            var trans = new TransManager(name, SqlDialectFactory.Dialect.GetDbConnection(Obberel.DI.Connection.Instance.ConnectionParameter), inTransaction) { _anterior = corrente };
            if (!isFreeTrans) (_correntes ??= new Dictionary<string, TransManager>())[name] = trans;
            return trans;
        }

        public void Complete()
        {
            _completo = true;
        }

        public void Dispose()
        {
            // A second Dispose does nothing, so a nested level marks its root once and a root
            // disposes its connection once.
            if (_encerrado) return;
            _encerrado = true;
            if (_raiz != null)
            {
                // Só o nível que grava na transação e não se completou a desfaz; a leitura sem transação não.
                if (!_completo && _naTransacaoDaRaiz) _raiz._falhou = true;
                return;
            }

            try
            {
                if (Transaction != null)
                {
                    // Commit needs the root's own Complete and no nested transactional level left
                    // without Complete. Every other path rolls back.
                    if (_completo && !_falhou) Transaction.Commit();
                    else Transaction.Rollback();
                }
            }
            finally
            {
                // The entry is touched only while this level is still the registered one. A free
                // level was never registered, and nested levels return before reaching here.
                if (_correntes != null && _correntes.TryGetValue(_nome, out var corrente) && ReferenceEquals(corrente, this))
                {
                    // Puts back the level without a transaction that this one covered.
                    if (_anterior != null) _correntes[_nome] = _anterior;
                    else _correntes.Remove(_nome);
                }
                // This is in finally so the connection is released even when Commit or Rollback
                // throws.
                Connection.Dispose();
            }
        }
    }
}
