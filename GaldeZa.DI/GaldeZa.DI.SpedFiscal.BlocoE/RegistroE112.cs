/*
 * Writes E112 lines for the single adjustment movement whose ID E111 passes as the first key. The
 * movement must be ICMS, from the establishment's UF, and carry a process number or a state
 * collection document number. Each matching movement becomes one line with document, process and
 * complement fields.
 */
using System.Linq;
using LinqToDB.Common;
using Obberel.Framework;
using GaldeZa.DI.Impostos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using TipoEnum = GaldeZa.DI.Impostos.TipoImpostoEnum;

namespace GaldeZa.DI.SpedFiscal.BlocoE
{
    public class RegistroE112 : Registro
    {
        private readonly Alpha _numDocArrecadacao = new Alpha("NUM_DA");
        private readonly Alpha _numeroProcesso = new Alpha("NUM_PROC", 15);
        private readonly Alpha _indOrigemProcesso = new Alpha("IND_PROC", 1);
        private readonly Alpha _descProcesso = new Alpha("PROC");
        private readonly Alpha _descComplementar = new Alpha("TXT_COMPL");
        private readonly IFiscalStore _fiscalStore;

        public RegistroE112(IFiscalStore fiscalStore) : base("E112")
        {
            _fiscalStore = fiscalStore;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_numDocArrecadacao);
            AddField(_numeroProcesso);
            AddField(_indOrigemProcesso);
            AddField(_descProcesso);
            AddField(_descComplementar);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The first key is converted to int and compared with ajm.ID. An empty key array makes
            // First throw.
            var idmovajuste = chaveRegistroSuperior.First().To<int>();
            var ajusteList = _fiscalStore.AjusteDaApuracaoMov
                .Join(
                _fiscalStore.Impostos, ajm => ajm.Imposto, i => i.ID, (ajm, i) => new { ajm, i })
                .Where(a =>
                a.i.Tipo == (int)TipoEnum.Icms
                && a.ajm.ID == idmovajuste
                && a.ajm.UF == _fiscalStore.Estabelecimento.UF
                && (!a.ajm.ProcessoNumero.IsNullOrEmpty() || !a.ajm.NumDocArrecadacaoEstadual.IsNullOrEmpty())
                )
                .Select(a => new { ajusteIcms = a.ajm }
                );

            // The ID filter usually leaves one match, but each join match would produce its own
            // line.
            foreach (var ajusteBySefaz in ajusteList)
            {
                _numDocArrecadacao.Value = ajusteBySefaz.ajusteIcms.NumDocArrecadacaoEstadual;
                _numeroProcesso.Value = ajusteBySefaz.ajusteIcms.ProcessoNumero;
                // IND_PROC is filled only when a process number exists. For example, process "123"
                // with origin 1 gives "1", while an empty process number gives null even when
                // NUM_DA is set.
                _indOrigemProcesso.Value = string.IsNullOrEmpty(ajusteBySefaz.ajusteIcms.ProcessoNumero) ? (string)null : ajusteBySefaz.ajusteIcms.OrigemProcessoFiscalId.ToString();
                _descProcesso.Value = ajusteBySefaz.ajusteIcms.ProcessoComplemento;
                _descComplementar.Value = ajusteBySefaz.ajusteIcms.Complemento;
                AppendLine(stringBuilder);
            }
        }
    }
}
