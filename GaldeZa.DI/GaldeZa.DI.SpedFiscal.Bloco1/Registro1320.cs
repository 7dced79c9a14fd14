/*
 * Writes one 1320 line per pump-nozzle sales entry of a tank record passed down by a parent.
 * Registro1310 is such a parent: it hands each tank to its children. It has no children of its
 * own. Each entry fills the shared field objects and is flushed by AppendLine before the next
 * entry overwrites them.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.SpedFiscal.SpedFiscal1300;
using GaldeZa.Tipos;

namespace GaldeZa.DI.SpedFiscal.Bloco1
{
    public class Registro1320 : Registro, IRegistroFilho
    {
        private readonly Numerico _numeroBico = new Numerico("NUM_BICO", 1, true, false, 0);
        private readonly Numerico _numeroIntervencao = new Numerico("NR_INTERV", 1, true, false, 0);
        private readonly Alpha _motivoIntervencao = new Alpha("MOT_INTERV", 50);
        private readonly Alpha _nomeInterventor = new Alpha("NOM_INTERV", 30);
        private readonly Alpha _cnpj = new Alpha("CNPJ_INTERV", 14);
        private readonly Alpha _cpf = new Alpha("CPF_INTERV", 11);
        private readonly Numerico _valorLeituraFinal = new Numerico("VAL_FECHA", 18, false, false, 3);
        private readonly Numerico _valorLeituraInicio = new Numerico("VAL_ABERT", 18, false, false, 3);
        private readonly Numerico _valorAfericao = new Numerico("VOL_AFERI", 18, false, false, 3);
        private readonly Numerico _valorVendas = new Numerico("VOL_VENDAS", 18, false, false, 3);

        public Registro1320() : base("1320")
        {
            AddFields();
        }

        private void AddFields()
        {
            AddField(_numeroBico);
            AddField(_numeroIntervencao);
            AddField(_motivoIntervencao);
            AddField(_nomeInterventor);
            AddField(_cnpj);
            AddField(_cpf);
            AddField(_valorLeituraFinal);
            AddField(_valorLeituraInicio);
            AddField(_valorAfericao);
            AddField(_valorVendas);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // With an empty key array, or a first key that is not a tank record, the cast yields
            // null and this record writes nothing.
            var movimentacaoDiariaDeCombustiveisPorTanque = chaveRegistroSuperior.FirstOrDefault() as MovDiariaDeCombustiveisPorTanque1310;
            if (movimentacaoDiariaDeCombustiveisPorTanque == null)
                return;

            Append(stringBuilder, movimentacaoDiariaDeCombustiveisPorTanque.VolumeDeVendas1320S);
        }

        public void Append(IStringBuilder stringBuilder, IEnumerable<object> registros)
        {
            // Only a List<VolumeDeVendas1320> gets through. Null, or any other sequence type,
            // writes nothing, and an empty list writes no lines.
            var volumesDevendas = registros as List<VolumeDeVendas1320>;

            if (volumesDevendas == null)
                return;

            foreach (var volumeDeVenda in volumesDevendas)
            {
                _numeroBico.Value = volumeDeVenda.NumDoBico;
                _numeroIntervencao.Value = volumeDeVenda.NumDaIntervencao;
                _motivoIntervencao.Value = volumeDeVenda.MotivoDaIntervencao;
                _nomeInterventor.Value = volumeDeVenda.NomeDoInterventor;
                // The CNPJ and CPF are passed through RemoverFormatacao before assignment. The 14-
                // and 11-character fields therefore receive that call's result, not the raw
                // property text.
                _cnpj.Value = volumeDeVenda.CnpjDaEmpresa.RemoverFormatacao();
                _cpf.Value = volumeDeVenda.CpfDoResponsavel.RemoverFormatacao();
                _valorLeituraFinal.Value = volumeDeVenda.ValorFinalDoContador;
                _valorLeituraInicio.Value = volumeDeVenda.ValorInicialDoContador;
                _valorAfericao.Value = volumeDeVenda.AfericaoDaBomba;
                _valorVendas.Value = volumeDeVenda.VendasDoBico;

                // All ten fields are assigned on every pass before this call, so no value from the
                // previous entry leaks into this line.
                AppendLine(stringBuilder);
            }
        }
    }
}
