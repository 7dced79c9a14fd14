/*
 * Same array-based contract as for R02, here for R03 records: insert, update, remove and upsert,
 * plus delete or list by apuração id.
 */
using System.Collections.Generic;

namespace GaldeZa.DI.DECRED.Infra
{
    public interface IDecredRegistroR03Servico
    {
        void IncluirEmLote(Dominio.DecredRegistroR03[] registrosDecredR03);

        void Atualizar(Dominio.DecredRegistroR03[] registrosDecredR03);

        void Remover(Dominio.DecredRegistroR03[] registrosDecredR03);

        void AtualizarOuIncluir(Dominio.DecredRegistroR03[] registrosDecredR03);

        void RemoverPorDecredApuracaoId(int idApuracaoDecred);

        List<Dominio.DecredRegistroR03> ObterPorDecredApuracaoId(int idApuracaoDecred);
    }
}
