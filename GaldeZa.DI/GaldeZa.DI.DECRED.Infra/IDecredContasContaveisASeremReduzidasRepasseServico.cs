/*
 * Batch service for accounts to be reduced by repasse: it fetches them by entity id and inserts,
 * updates or removes arrays of them.
 */
using System.Collections.Generic;

namespace GaldeZa.DI.DECRED.Infra
{
    public interface IDecredContasContaveisASeremReduzidasRepasseServico
    {
        List<Dominio.DecredContasContaveisASeremReduzidasRepasse> ObterPorEntidade(int entidadeId);

        void IncluirEmLote(Dominio.DecredContasContaveisASeremReduzidasRepasse[] listaDecred);

        void Atualizar(Dominio.DecredContasContaveisASeremReduzidasRepasse[] listaDecred);

        void Remover(Dominio.DecredContasContaveisASeremReduzidasRepasse[] listaDecred);
    }
}
