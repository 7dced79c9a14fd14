/*
 * Declares the enums and the data-store contract for the ICMS ADRC-ST refund file. The store holds
 * the entity, the period, the purpose, the layout version, and the establishment, participant and
 * item lists. It also keeps seven per-item total lists, one for each of the fields D04, D06, F07,
 * F08, H06, J05 and L04.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using GaldeZa.DI.RessarcimentoICMS_ADRC_ST.Registros_ADRC_ST;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.RessarcimentoICMSADRCST
{
    /// <summary>
    /// ArquivoOriginal is -1, so default(RessarcimentoICMSADRCSTFinalidadeEnum) is
    /// ArquivoSubstituto, not the original file.
    /// </summary>
    public enum RessarcimentoICMSADRCSTFinalidadeEnum
    {
        ArquivoOriginal = -1,
        ArquivoSubstituto = 0,
    }

    public enum RessarcimentoICMSADRCSTStatusEnum
    {
        Aberto = 0,
        Fechado = 1,
        Cancelado = 2
    }

    /// <summary>
    /// The only layout is 1.1.0, stored as 110, so the default value 0 is not a member.
    /// </summary>
    public enum VersaoLayoutADRCSTEnum
    {
        Layout_1_1_0 = 110,
    }

    /// <summary>
    /// This enum is a separate type from RessarcimentoICMSCat42.HistTypeEnum even though its names
    /// and values match. Converting between the two needs a cast.
    /// </summary>
    public enum HistTypeEnum
    {
        RemoveMov = 0,
        Cancellation = 1,
        UpdateMov = 2,
        RecalcMov = 3,
        Closed = 4
    }

    public interface IRessarcimentoADRCSTStore
    {
        int EntidadeId { get; set; }
        System.DateTime DataInicio { get; set; }
        System.DateTime DataFinal { get; set; }
        int RessarcimentoADRCSTId { get; set; }
        RessarcimentoICMSADRCSTFinalidadeEnum Finalidade { get; set; }
        bool GerarParticipanteEntidade { get; set; }
        VersaoLayoutADRCSTEnum VersaoLayoutADRCSTEnum { get; set; }
        Estabelecimento Estabelecimento { get; set; }
        List<Participante> Participantes { get; set; }
        List<Item> Itens { get; set; }

        RessarcimentoIcmsADRCST RessarcimentoIcmsADRCST { get; set; }

        List<TotalCampoPorItem> ValorCampoD04 { get; set; }
        List<TotalCampoPorItem> ValorCampoD06 { get; set; }
        List<TotalCampoPorItem> TotalCampoF07 { get; set; }
        List<TotalCampoPorItem> TotalCampoF08 { get; set; }
        List<TotalCampoPorItem> TotalCampoH06 { get; set; }
        List<TotalCampoPorItem> TotalCampoJ05 { get; set; }
        List<TotalCampoPorItem> TotalCampoL04 { get; set; }
        /// <summary>
        /// Both helpers take the list as an argument, so they work with any of the seven
        /// total-per-item lists above.
        /// </summary>
        decimal ObterValorCampo (List<TotalCampoPorItem> totalCampoPorItems, string codigoItem);
        void AdicionarValorCampoItem(List<TotalCampoPorItem> totalCampoPorItems, TotalCampoPorItem totalCampoItem);
        ParametrosItemRessarcimentoADRC ParametrosItemRessarcimentoADRC { get; set; }
        void Load();
    }
}
