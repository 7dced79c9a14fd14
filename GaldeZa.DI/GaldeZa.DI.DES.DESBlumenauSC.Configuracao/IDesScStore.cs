/*
 * Inputs for the Blumenau service declaration: entity, movements, NFS-e documents, the
 * DesconsiderarNotasCanceladas flag and the declaration type. CarregarMovimento is the store's
 * single method.
 */
using System.Collections.Generic;
using GaldeZa.Dominio.ConfiguracoesGerais.Entidades;
using GaldeZa.Dominio.Nfse.NotaFiscalDeServicos;

namespace GaldeZa.DI.DES.DESBlumenauSC.Configuracao
{
    public interface IDesScStore
    {
        List<Sped.Movimento> Movimentos { get; set; }

        Entidade Entidade { get; set; }

        List<Doc> MovimentoNfse { get; set; }

        bool DesconsiderarNotasCanceladas { get; set; }

        TipoDeclaracaoServicoEnum TipoDeclaracaoServico { get; set; }

        int EntidadeId { get; set; }

        void CarregarMovimento();
    }
}
