/*
 * Declares the enums and the data-store contract for the ICMS CAT 42 refund file. The store holds
 * the entity, the period, the purpose, the layout version, and the establishment, participant and
 * item lists, together with the calculated fiscal documents and balance records.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.RessarcimentoICMSCat42
{
    /// <summary>
    /// ApurarSaldoInicial is -1, so default(RessarcimentoICMSCat42FinalidadeEnum) is
    /// RemessaRegular.
    /// </summary>
    public enum RessarcimentoICMSCat42FinalidadeEnum
    {
        ApurarSaldoInicial = -1,
        RemessaRegular = 0,
        RemessaRequeridaFisco = 1,
        RemessaSubstituicao = 2
    }

    /// <summary>
    /// NaoInformado is -1, so default(RessarcimentoICMSCat42CodigoLegalEnum) is
    /// OperacaoNaoEnsejadoraRessarcimento, not the unset case.
    /// </summary>
    public enum RessarcimentoICMSCat42CodigoLegalEnum
    {
        NaoInformado = -1,
        OperacaoNaoEnsejadoraRessarcimento = 0,
        OperacaoEnsejadoraRessarcimentoConsumidorFinal = 1,
        OperacaoEnsejadoraRessarcimentoFatoGeradorRealizado = 2,
        OperacaoEnsejadoraRessarcimentoInsencaoNaoIncidencia = 3,
        OperacaoEnsejadoraRessarcimentoOutroEstado = 4
    }

    /// <summary>
    /// The versions are 1 and 2 with no zero member, so default(VersaoLayoutCat42Enum) is not a
    /// named value.
    /// </summary>
    public enum VersaoLayoutCat42Enum
    {
        Layout_1_0_0 = 1,
        Layout_1_1_0 = 2,
    }

    public enum HistTypeEnum
    {
        RemoveMov = 0,
        Cancellation = 1,
        UpdateMov = 2,
        RecalcMov = 3,
        Closed = 4
    }

    public interface IRessarcimentoCat42Store
    {
        int EntidadeId { get; set; }
        System.DateTime DataInicio { get; set; }
        System.DateTime DataFinal { get; set; }
        int RessarcimentoCat42Id { get; set; }
        RessarcimentoICMSCat42FinalidadeEnum Finalidade { get; set; }
        bool GerarParticipanteEntidade { get; set; }
        VersaoLayoutCat42Enum VersaoLayoutCat42Enum { get; set; }
        Estabelecimento Estabelecimento { get; set; }
        List<Participante> Participantes { get; set; }
        List<Item> Itens { get; set; }

        List<RessarcimentoIcmsCat42Apuracao> DocumentosFiscais { get; set; }
        List<RessarcimentoIcmsCat42RegistroSaldos> RegistroSaldos { get; set; }
        void Load();
    }
}
