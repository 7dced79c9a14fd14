using System.Transactions;

namespace GaldeZa.Dominio.Contexto
{
    /// <summary>
    /// Cria o escopo de transação em que os repositórios do produto gravam; o escopo só confirma
    /// quando <see cref="TransactionScope.Complete"/> é chamado antes do Dispose.
    /// </summary>
    public interface IControleDeTransacao
    {
        TransactionScope Crie(bool novaTransacao = false);
    }

    public class ControleDeTransacao : IControleDeTransacao
    {
        public TransactionScope Crie(bool novaTransacao = false)
        {
            var opcao = novaTransacao ? TransactionScopeOption.RequiresNew : TransactionScopeOption.Required;
            return new TransactionScope(opcao, new TransactionOptions { IsolationLevel = IsolationLevel.ReadCommitted });
        }
    }
}
