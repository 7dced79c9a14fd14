/*
 * Builds the X05A lines of a GIA-RS file. For each CFOP among the movements that pass
 * SomenteSaidas, it totals ValorIcsmIsentas per detail code and writes one line per code. The
 * constructor sets the constant fields, registers the twelve fields in the order listed and hands
 * the child registers to AddRecords. Append then overwrites the variable fields before each
 * AppendLine, so the field objects are state shared across lines, and the child registers are
 * appended inside each line's callback.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.GIA.GiaRS.Campos;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using TaxOne.Tipos;

namespace GaldeZa.DI.GIA.GiaRS
{
    public class AnexoVa : RegistroGiaRS, IRegistroMovimentoGia
    {
        private readonly IParametroGiaRS _parametroGiaRs;
        /// <summary>
        /// These child registers run inside every line written here, and each receives all
        /// movements of the current CFOP group.
        /// </summary>
        private readonly List<IRegistroMovimentoGia> _registroMovimentoGias;
        private readonly AlphaGiaRS _tP = new AlphaGiaRS("TP", 4);
        private readonly AlphaGiaRS _versao = new AlphaGiaRS("Versao", 2);
        private readonly NumericoDiaGiaRS _diaInicialMesReferencia = new NumericoDiaGiaRS("DiaInicial", true);
        private readonly NumericoDiaGiaRS _diaFinalMesReferência = new NumericoDiaGiaRS("DiaFinal", true);
        private readonly NumericoAnoGiaRS _mesEAnoDoMesReferencia = new NumericoAnoGiaRS("MesEAno", true);
        private readonly NumericoCodigoIdentificacaoGiaRS _iscricaoEstadual = new NumericoCodigoIdentificacaoGiaRS("IE", 10, true);
        private readonly NumericoGiaRS _sequencia = new NumericoGiaRS("Sequencia", 4, true, true, 0);
        private readonly AlphaGiaRS _idRegistro = new AlphaGiaRS("ID_Registro", 4);
        private readonly NumericoCodigoIdentificacaoGiaRS _qtdeOcorrencia = new NumericoCodigoIdentificacaoGiaRS("Qtde Ocorrencias", 2, true);
        private readonly NumericoCodigoIdentificacaoGiaRS _cfop = new NumericoCodigoIdentificacaoGiaRS("CFOP", 4, true);
        private readonly NumericoCodigoIdentificacaoGiaRS _codigoIsentas = new NumericoCodigoIdentificacaoGiaRS("Codigo_Isentas", 3, true);
        private readonly NumericoGiaRS _valorSaidas = new NumericoGiaRS("Valor_Saidas", 13, true, true, 2);

        public AnexoVa(IParametroGiaRS parametroGiaRs, List<IRegistroMovimentoGia> registroMovimentoGias) : base("")
        {
            _parametroGiaRs = parametroGiaRs;
            _registroMovimentoGias = registroMovimentoGias;
            // Constant fields are set only here; Append never changes them, so every line repeats
            // the same type, version, record id and occurrence count.
            SetCamposFixos();
            AddFields();
            AddRecords(registroMovimentoGias.ToList<IRegistroGia>());
        }

        private void SetCamposFixos()
        {
            _tP.Value = "****";
            _versao.Value = "08";
            _idRegistro.Value = "X05A";
            _qtdeOcorrencia.Value = "01";
        }

        private void AddFields()
        {
            AddField(_tP);
            AddField(_versao);
            AddField(_diaInicialMesReferencia);
            AddField(_diaFinalMesReferência);
            AddField(_mesEAnoDoMesReferencia);
            AddField(_iscricaoEstadual);
            AddField(_sequencia);
            AddField(_idRegistro);
            AddField(_qtdeOcorrencia);
            AddField(_cfop);
            AddField(_codigoIsentas);
            AddField(_valorSaidas);
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // Groups are ordered by CFOP, so lines come out sorted by CFOP whatever the input
            // order.
            var movimentoAgrupados = movimentos.SomenteSaidas().GroupBy(c => new {c.Cfop}).OrderBy(c => c.Key.Cfop);
            foreach (var movimentoAgrupado in movimentoAgrupados)
            {
                // Period and IE come from the parameters and are reassigned for each group, before
                // any line of that group is written.
                _diaInicialMesReferencia.Value = _parametroGiaRs.DataInicial;
                _diaFinalMesReferência.Value = _parametroGiaRs.DataFinal;
                _mesEAnoDoMesReferencia.Value = _parametroGiaRs.DataReferencia;
                _iscricaoEstadual.Value = _parametroGiaRs.Entidade.IE;
                var cfop = movimentoAgrupado.Key.Cfop;
                _cfop.Value = cfop;
                // Only movements with a positive exempt value count. A CFOP group with none writes
                // no line and consumes no sequence number.
                var movimentosComValorIcsmIsentas = movimentoAgrupado.Where(v => v.ValorIcsmIsentas > 0).ToList();
                if (movimentosComValorIcsmIsentas.IsEmpty()) continue;
                // The first sequence value is drawn before the code loop; the first code reuses
                // it, and each further code draws a fresh one.
                _sequencia.Value = _parametroGiaRs.GetSequencial();
                // The movement's Item selects the first matching item's NCM, and the first annex
                // entry with that NCM and this CFOP gives DetalheCodigo. A missing match falls
                // back to FirstOrDefault's default, so unmatched movements end up in one group.
                var movimentosPorCodigo = movimentosComValorIcsmIsentas.GroupBy(movimento =>
                {
                    var ncm = _parametroGiaRs.Items.Where(i => i.Codigo == movimento.Item).Select(v => v.CodigoNcm).FirstOrDefault();
                    return _parametroGiaRs.AnexosGiaRses
                        .Where(v => v.CodigoNcm == ncm && v.CodigoCfop == cfop)
                        .Select(v => v.DetalheCodigo)
                        .FirstOrDefault();
                });
                // Children get the whole CFOP group, including zero-value movements, not only the
                // movements of the current code.
                var movimentoAgrupado1 = movimentoAgrupado.ToList();
                var primeiraLinha = true;
                foreach (var movimentosDoCodigo in movimentosPorCodigo)
                {
                    if (!primeiraLinha) _sequencia.Value = _parametroGiaRs.GetSequencial();
                    primeiraLinha = false;
                    _codigoIsentas.Value = movimentosDoCodigo.Key;
                    // Example: three positive movements in CFOP 5102 that map to codes 101, 101
                    // and 205 give two lines. Code 101 holds the sum of two values, and code 205,
                    // on the second line, takes the next sequence number.
                    _valorSaidas.Value = movimentosDoCodigo.Sum(c => c.ValorIcsmIsentas);

                    // The callback lets each child register append to the same builder in list
                    // order, once for every line written here.
                    AppendLine(stringBuilder, builder => { _registroMovimentoGias.ForEach(c => { c.Append(builder, movimentoAgrupado1); }); });
                }
            }
        }
    }
}
