/*
 * Writes one 1210 line per credit-use entry that its parent hands over as an untyped sequence,
 * reading each entry's members dynamically at runtime. The override taking params keys writes
 * nothing; output comes only from the sequence overload.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.Bloco1
{
    public class Registro1210 : Registro, IRegistroFilho
    {
        private readonly IFiscalStore _fiscalStore;
        private readonly Alpha _tipoUtilizacao = new Alpha("TIPO_UTIL", 4);
        private readonly Alpha _numeroDocumento = new Alpha("NR_DOC", 18);
        private readonly Numerico _totalCreditoUtilizado = new Numerico("VL_CRED_UTIL", 18, false, false, 2);
        private readonly Alpha _chaveDoDocumentoEletronico = new Alpha("CHV_DOCe", 44);

        public Registro1210(IFiscalStore fiscalStore) : base("1210")
        {
            _fiscalStore = fiscalStore;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_tipoUtilizacao);
            AddField(_numeroDocumento);
            AddField(_totalCreditoUtilizado);
            AddField(_chaveDoDocumentoEletronico);
        }
        
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }
        
        public  void Append(IStringBuilder stringBuilder, IEnumerable<object> registros)
        {
            // Because the entries are dynamic, a member missing from an entry shows up as a
            // runtime binder exception, not a compile error.
            foreach (dynamic registro in registros)
            {
                string ufId = _fiscalStore.Estabelecimento.UF;
                string codigoEspecificoTipoUtilizacaoCredito = registro.TipoUtilizacaoId.ToString();

                // The state code is joined to the usage id padded to two digits: UF "SP" and id 5
                // give "SP05". PadLeft never truncates, so id 123 gives "SP123".
                _tipoUtilizacao.Value = $"{ufId}{codigoEspecificoTipoUtilizacaoCredito.PadLeft(2, '0')}";
                _numeroDocumento.Value = registro.NumeroDocumentoBaixa;
                _totalCreditoUtilizado.Value = registro.TotalCreditoUtilizado;
                _chaveDoDocumentoEletronico.Value = registro.ChaveDoDocumentoEletronico;
                AppendLine(stringBuilder);
            }
        }
    }
}
