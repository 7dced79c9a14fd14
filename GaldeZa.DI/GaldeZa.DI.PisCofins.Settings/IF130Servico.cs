/*
 * Sets out the F130 generation steps that F130Servico carries out. They are: read the entity's
 * settings, fetch the SAP lines a setting matches in a period, save one F130 per line, and delete
 * a setting's automatic records for a period. The delete must run before regenerating that period.
 */
using System;
using System.Collections.Generic;
using GaldeZa.Dominio.Sbo.LinhasCabecalhoDocumentosSAP;

namespace GaldeZa.DI.PisCofins.Settings
{
    /// <summary>
    /// Registros F130 gerados dos documentos do SAP pelas configurações da entidade (PisCofinsF130DocumentSetting).
    /// </summary>
    public interface IF130Servico
    {
        List<PisCofinsF130DocumentSetting> ObterConfiguracoesPorEntidade(int entidadeId);

        List<LinhaCabecalhoDocumentoSAP> ObterMovimentosPorConfiguracao(PisCofinsF130DocumentSetting configuracao, string nomeDoBanco,
            DateTime dataInicial, DateTime dataFinal, int businessPlaceId, int dimensaoFiscalId);

        void SalvarRegistrosF130APartirDosMovimentos(List<LinhaCabecalhoDocumentoSAP> movimentos, PisCofinsF130DocumentSetting configuracao, int pisCofinsSettingId);

        void DeletarRegistrosAutomaticosF130(int pisCofinsSettingId, DateTime dataInicial, DateTime dataFinal);
    }
}
