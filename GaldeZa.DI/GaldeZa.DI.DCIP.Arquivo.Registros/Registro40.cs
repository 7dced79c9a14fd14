/*
 * Writes the "040" records of a DIME-style file from one DCIPInformacoesFiscais object. The
 * constructor stores that object and registers six field objects once. Append groups the
 * Registros40 entries by Sefaz code and reuses the same field objects for each group. It
 * overwrites their values and then calls AppendLine, so each code yields exactly one line.
 */
using System;
using System.Linq;
using GaldeZa.DI.DCIP.Dominio;
using GaldeZa.DI.DIME;
using GaldeZa.DI.DIME.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.DCIP.Arquivo.Registros {
    public class Registro40 : RegistroDime {

        /// <summary>
        /// The sole data source, set in the constructor.
        /// </summary>
        private DCIPInformacoesFiscais _dcipInformacoesFiscais;

        private readonly NumericoZeroEsquerda _incricaoEstadual = new NumericoZeroEsquerda("Inscrição Estadual do Contribuinte", length: 9, isMandatory: true, isFixed: true);
        private readonly NumeroDataDime _referenciaUtilizacaoCredito = new NumeroDataDime("Referência para utilização do crédito", true);
        private readonly Alpha _tipoRegistro = new Alpha("Tipo Registro", 3, false, true);
        private readonly NumericoZeroEsquerda _tipoCredito = new NumericoZeroEsquerda("Tipo Credito", length: 3, isMandatory: true, isFixed: true);
        private readonly NumericoZeroEsquerda _valorOutrosCreditos = new NumericoZeroEsquerda("Valor Outros Creditos", 17, true, true, 2);
        private readonly NumericoZeroEsquerda _numeroSAT = new NumericoZeroEsquerda("Numero SAT", length: 15, isMandatory: true, isFixed: true);

        public Registro40(DCIPInformacoesFiscais dcipInformacoesFiscais) : base("") {
            _dcipInformacoesFiscais = dcipInformacoesFiscais;
            AdicionarCampos();
        }

        private void AdicionarCampos() {
            AddField(_incricaoEstadual);
            AddField(_referenciaUtilizacaoCredito);
            AddField(_tipoRegistro);
            AddField(_tipoCredito);
            AddField(_valorOutrosCreditos);
            AddField(_numeroSAT);
        }

        public override void Append(IStringBuilder stringBuilder) {

            // For example, entries with codes A, A and B and values 10, 5 and 7 give two lines, A
            // with 15 and B with 7. An empty Registros40 appends nothing.
            foreach (var resume in _dcipInformacoesFiscais.Registros40.GroupBy(c => c.Sefaz)) {
                var relacao = ObterRelacaoDCIPOutrosCreditos(resume.Key);
                // The inscription and the period start repeat unchanged on every line.
                _incricaoEstadual.Value = _dcipInformacoesFiscais.Entidade.IE.NoSimbols();
                _referenciaUtilizacaoCredito.Value = _dcipInformacoesFiscais.DCIPPeriodo.DataInicial;
                _tipoRegistro.Value = "040";
                _tipoCredito.Value = relacao.CodigoDCIPOutrosCreditos;
                _valorOutrosCreditos.Value = resume.Sum(c => c.Valor);
                _numeroSAT.Value = relacao.NumeroSAT;
                AppendLine(stringBuilder);
            }
        }

        private RelacaoAjusteDCIPOutrosCreditos ObterRelacaoDCIPOutrosCreditos(string codSefaz) {
            // Takes the first relation whose CodigoAjuste equals the Sefaz code. If none matches,
            // a new default instance is returned, so the reads of CodigoDCIPOutrosCreditos and
            // NumeroSAT in Append get that type's default values instead of hitting null.
            var relacao = _dcipInformacoesFiscais.RelacaoAjusteDCIPOutrosCreditos.FirstOrDefault(c => c.CodigoAjuste.Equals(codSefaz)) ?? new DCIP.Dominio.RelacaoAjusteDCIPOutrosCreditos();
            return relacao;
        }


    }
}
