/*
 * Translates an NF-e 3.10 payment entry into payment type, amount and card brand, using MovEcf
 * enum codes returned as ints. All three getters accept a null payment, returning the None code or
 * a zero amount, and the setters discard values. Two private switches map schema enum items to
 * MovEcf members. Any item they do not list falls back to None.
 */
using System.Xml.Serialization;
using GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.Nfe310.Xsd310;
using GaldeZa.Tipos;

namespace GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.Nfe310
{
    public class Nfe310PagXml : IXmlPag
    {
        private readonly TNFeInfNFePag _pag;
        public Nfe310PagXml(TNFeInfNFePag pag)
        {
            this._pag = pag;
        }
        /// <summary>
        /// A null payment gives MovEcfTipoPagamentoEnum.None; otherwise tPag is mapped through
        /// GetTipoPag.
        /// </summary>
        public int TipoPag { get => _pag != null ? GetTipoPag(_pag.tPag) : ((int)MovEcfTipoPagamentoEnum.None).To<int>(); set { } }
        /// <summary>
        /// With no payment, the amount is parsed from "0.00" by the same XML decimal parser used
        /// for real amounts.
        /// </summary>
        public decimal ValorPag { get => _pag != null ? _pag.vPag.ParseDecimalXml() : "0.00".ParseDecimalXml(); set { } }
        /// <summary>
        /// None is returned both when there is no payment and when the payment has no card group;
        /// GetBandCartao is called only when a card is present.
        /// </summary>
        public int BandCartao { get => _pag == null ? ((int)MovEcfBandCartaoPagamentoEnum.None).To<int>() : 
                _pag.card != null ? GetBandCartao(_pag.card.tBand) : ((int)MovEcfBandCartaoPagamentoEnum.None).To<int>() ; set { } }

        #region Metodos
        /// <summary>
        /// Maps schema brand items 01 to 04 and 99 to named brands. For example, Item02 gives the
        /// MasterCard code, while any other item gives None.
        /// </summary>
        private int GetBandCartao(TNFeInfNFePagCardTBand bdCartao)
        {
            switch (bdCartao)
            {
                case TNFeInfNFePagCardTBand.Item01:
                    return ((int)MovEcfBandCartaoPagamentoEnum.Visa).To<int>();
                case TNFeInfNFePagCardTBand.Item02:
                    return ((int)MovEcfBandCartaoPagamentoEnum.MasterCard).To<int>();
                case TNFeInfNFePagCardTBand.Item03:
                    return ((int)MovEcfBandCartaoPagamentoEnum.AmericanExpress).To<int>();
                case TNFeInfNFePagCardTBand.Item04:
                    return ((int)MovEcfBandCartaoPagamentoEnum.Sorocred).To<int>();
                case TNFeInfNFePagCardTBand.Item99:
                    return ((int)MovEcfBandCartaoPagamentoEnum.Outros).To<int>();
                default:
                    return ((int)MovEcfBandCartaoPagamentoEnum.None).To<int>();
            }
        }
        /// <summary>
        /// Codes 01 to 05, 10 to 13 and 99 map to their MovEcf counterparts. For example, Item04
        /// yields CartaoDeDebito, and any enum member not listed returns None.
        /// </summary>
        private int GetTipoPag(TNFeInfNFePagTPag pagTPag)
        {
            switch (pagTPag)
            {
                case TNFeInfNFePagTPag.Item01:
                    return ((int)MovEcfTipoPagamentoEnum.Dinheiro).To<int>();
                case TNFeInfNFePagTPag.Item02:
                    return ((int)MovEcfTipoPagamentoEnum.Cheque).To<int>();
                case TNFeInfNFePagTPag.Item03:
                    return ((int)MovEcfTipoPagamentoEnum.CartaoDeCredito).To<int>();
                case TNFeInfNFePagTPag.Item04:
                    return ((int)MovEcfTipoPagamentoEnum.CartaoDeDebito).To<int>();
                case TNFeInfNFePagTPag.Item05:
                    return ((int)MovEcfTipoPagamentoEnum.CreditoLoja).To<int>();
                case TNFeInfNFePagTPag.Item10:
                    return ((int)MovEcfTipoPagamentoEnum.ValeAlimentacao).To<int>();
                case TNFeInfNFePagTPag.Item11:
                    return ((int)MovEcfTipoPagamentoEnum.ValeRefeicao).To<int>();
                case TNFeInfNFePagTPag.Item12:
                    return ((int)MovEcfTipoPagamentoEnum.ValePresente).To<int>();
                case TNFeInfNFePagTPag.Item13:
                    return ((int)MovEcfTipoPagamentoEnum.ValeCombustivel).To<int>();
                case TNFeInfNFePagTPag.Item99:
                    return ((int)MovEcfTipoPagamentoEnum.Outros).To<int>();
                default:
                    return ((int)MovEcfTipoPagamentoEnum.None).To<int>();
            }

        }
        #endregion
    }
}
