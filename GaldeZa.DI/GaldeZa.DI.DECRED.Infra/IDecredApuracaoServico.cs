/*
 * Service contract for DECRED apurações: it inserts, updates, removes and saves a whole apuração,
 * saves the accounts to be reduced by repasse, loads related records, and fetches apurações or
 * those accounts by entity id. CarregarRegistros and PreencherRegistrosRelacionados return void,
 * so anything they produce reaches the caller only through the passed DecredApuracao or through
 * storage.
 */
using System.Collections.Generic;

namespace GaldeZa.DI.DECRED.Infra
{
    public interface IDecredApuracaoServico
    {
        void Incluir(Dominio.DecredApuracao decredApuracao);

        void Atualizar(Dominio.DecredApuracao decredApuracao);

        void AtualizarApuracao(Dominio.DecredApuracao apuracao);

        void Remover(Dominio.DecredApuracao decredApuracao);

        void SalvarApuracao(Dominio.DecredApuracao decredApuracao);

        void SalvarContasContaveisASeremReduzidasRepasse(List<Dominio.DecredContasContaveisASeremReduzidasRepasse> decredContasContaveisASeremReduzidasRepasses);

        void CarregarRegistros(Dominio.DecredApuracao decredApuracao);

        List<Dominio.DecredApuracao> ObterDecredApuracaoPorEntidade(int entidadeId);

        List<Dominio.DecredContasContaveisASeremReduzidasRepasse> ObterDecredContasContaveisASeremReduzidasRepassePor(int entidadeId);

        void PreencherRegistrosRelacionados(Dominio.DecredApuracao decredApuracao);
    }
}
