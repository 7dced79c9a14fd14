/*
 * Persistence contract for DECRED R02 records: it inserts, updates, removes and upserts arrays of
 * records, and it removes or looks up every record tied to one apuração id.
 */
using System.Collections.Generic;

namespace GaldeZa.DI.DECRED.Infra
{
    public interface IDecredRegistroR02Servico
    {
        void IncluirEmLote(Dominio.DecredRegistroR02[] registrosDecredR02);

        void Atualizar(Dominio.DecredRegistroR02[] registrosDecredR02);

        void Remover(Dominio.DecredRegistroR02[] registrosDecredR02);

        void AtualizarOuIncluir(Dominio.DecredRegistroR02[] registrosDecredR02);

        void RemoverPorDecredApuracaoId(int idApuracaoDecred);

        List<Dominio.DecredRegistroR02> ObterPorDecredApuracaoId(int idApuracaoDecred);
    }
}
