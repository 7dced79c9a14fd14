/*
 * Writes one record-22 line per distinct group of the movements returned by
 * SomenteContribuicaoSocial. Grouping uses eight values, adding Model and Cpf to the six used for
 * incoming notes, and each group's ValorContabil amounts are summed into the total. The
 * person-type field is derived per group from Cpf and Model, while the other fields copy the key
 * directly.
 */
using System.Linq;
using GaldeZa.DI.GIA.GiaMS.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.GIA.GiaMS
{
    public class NotaFiscalSaida : RegistroGiaMs
    {
        private readonly AlphaGiaMs _nfsNumeroNota = new AlphaGiaMs("Gia_NfsNumeroNota", 8);
        private readonly AlphaGiaMs _nfsSerieNota = new AlphaGiaMs("Gia_NfsSerieNota", 3);
        private readonly NumericoDataGiaMs _nfsDataNota = new NumericoDataGiaMs("Gia_NfsDataNota");
        private readonly AlphaGiaMs _nfsUfCodigo = new AlphaGiaMs("Gia_NfsUfCodigo", 2);
        private readonly AlphaGiaMs _nfsTipoPessoaCodigo = new AlphaGiaMs("Gia_NfsTipoPessoaCodigo", 2);
        private readonly AlphaGiaMs _nfsInscEstDestinatario = new AlphaGiaMs("Gia_NfsInscEstDestinatario", 9);
        private readonly AlphaGiaMs _nfsCnpj = new AlphaGiaMs("Gia_NfsCnpj", 14);
        private readonly NumericoGiaMs _nfsValorTotalNota = new NumericoGiaMs("Gia_NfsValorTotalNota", 13);

        public NotaFiscalSaida() : base("22")
        {
            AddFields();
        }

        private void AddFields()
        {
            AddField(_nfsNumeroNota);
            AddField(_nfsSerieNota);
            AddField(_nfsDataNota);
            AddField(_nfsUfCodigo);
            AddField(_nfsTipoPessoaCodigo);
            AddField(_nfsInscEstDestinatario);
            AddField(_nfsCnpj);
            AddField(_nfsValorTotalNota);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var movimentosGiaMs = ParametroGiaMs.Movimentos.SomenteContribuicaoSocial();
            // Because Cpf and Model are part of the key, every movement in a group shares them, so
            // the person type derived below is the same for the whole line. Model itself is never
            // written to a field.
            var movimentosAgrupados = movimentosGiaMs.GroupBy(c => new { c.Serial, c.SeriesStr, c.DocDoc, c.Estado, c.Model, c.Cpf, c.InscrEstadual, c.Cnpj });
            foreach (var item in movimentosAgrupados)
            {
                _nfsNumeroNota.Value = item.Key.Serial;
                _nfsSerieNota.Value = item.Key.SeriesStr;
                _nfsDataNota.Value = item.Key.DocDoc;
                _nfsUfCodigo.Value = item.Key.Estado;
                // A non-blank Cpf takes precedence, so a group with a Cpf and Model 99 still gets
                // PF. Without a Cpf, Model 99 gives PS and any other Model, including null, gives
                // CI. A whitespace-only Cpf counts as absent.
                if (!string.IsNullOrWhiteSpace(item.Key.Cpf))
                {
                    _nfsTipoPessoaCodigo.Value = "PF";
                }
                else
                {
                    _nfsTipoPessoaCodigo.Value = item.Key.Model == "99" ? "PS" : "CI";
                }
                
                _nfsInscEstDestinatario.Value = item.Key.InscrEstadual;
                _nfsCnpj.Value = item.Key.Cnpj;
                _nfsValorTotalNota.Value = item.Sum(c => c.ValorContabil);

                AppendLine(stringBuilder);
            }
        }
    }
}
