/*
 * Gathers everything later code needs for one taken NFTS record into one object: the business
 * partner, its address and its fiscal IDs (read from the company database named by
 * Connection.Instance), the matching movement, and the tomador.
 */
using Obberel.DI.B1.BusinessPartners;
using Obberel.DI.B1.Helpers;
using Obberel.DI;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.NFTS.ObjectTypes
{
    public class PropriedadesDaNota
    {
        public BusinessPartner ParceiroNegocio { get; set; }
        public eAdresType TipoEndereco { get; set; }
        public BusinessPartnerAddress EnderecoParceiroNegocio { get; set; }
        public BusinessPartnerFiscalID InfFiscaisParceiroNegocio { get; set; }
        public Movimento Movimento { get; set; }
        public Entidade Tomador { get; set; }
        public RegistroNfts NotaFiscalTomada { get; set; }

        public PropriedadesDaNota(RegistroNfts notaFiscalTomada, List<Movimento> movimentos, Entidade tomador)
        {
            ParceiroNegocio = B1Helper.GetBusinessPartner(notaFiscalTomada.CardCode, Connection.Instance.ConnectionParameter.CompanyDb);
            // Customers get the bill-to address and every other card type gets ship-to.
            // ParceiroNegocio must be loaded first, because this line and the address lookup both
            // read it.
            TipoEndereco = ParceiroNegocio.CardType == eCardType.cCustomer ? eAdresType.atBillTo : eAdresType.atShipTo;
            EnderecoParceiroNegocio = B1Helper.GetBusinessPartnerAddress(notaFiscalTomada.CardCode, ParceiroNegocio.BillToDef, TipoEndereco, Connection.Instance.ConnectionParameter.CompanyDb);
            InfFiscaisParceiroNegocio = B1Helper.GetBusinessPartnerFiscalId(notaFiscalTomada.CardCode, Connection.Instance.ConnectionParameter.CompanyDb);
            // Matches on both DocEntry and Serial. If nothing matches, FirstOrDefault returns the
            // type's default instead of throwing.
            Movimento = movimentos.FirstOrDefault(c => c.DocEntry == notaFiscalTomada.DocEntry && c.Serial == notaFiscalTomada.Serial);
            Tomador = tomador;
            NotaFiscalTomada = notaFiscalTomada;
        }
    }
}
