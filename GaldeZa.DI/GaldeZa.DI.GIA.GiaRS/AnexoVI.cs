/*
 * Builds the fixed-layout GIA/RS lines for this annex. The constructor sets the constant header
 * values, registers the fields in output order and attaches the child movement records. Append
 * filters movements with SomenteContribuicaoSocial, groups them and skips groups without a
 * positive SaldoCredor. It then splits each remaining group by a code looked up from item NCM and
 * CFOP, and writes one line per code with its own sequence number. The field objects are shared
 * state that is overwritten before each line, so output depends on the order of these assignments.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.GIA.GiaRS.Campos;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.Tipos;

namespace GaldeZa.DI.GIA.GiaRS
{
    public class AnexoVI : RegistroGiaRS, IRegistroMovimentoGia
    {
        private readonly IParametroGiaRS _parametroGiaRs;
        private readonly List<IRegistroMovimentoGia> _registroMovimentoGias;
        /// <summary>
        /// These four fields get constant values in SetCamposFixos; all other fields are filled per
        /// line inside Append.
        /// </summary>
        private readonly AlphaGiaRS _tP = new AlphaGiaRS("TP", 4);
        private readonly AlphaGiaRS _versao = new AlphaGiaRS("Versao", 2);

        private readonly NumericoDiaGiaRS _diaInicialMesReferencia = new NumericoDiaGiaRS("DiaInicial");
        private readonly NumericoDiaGiaRS _diaFinalMesReferência = new NumericoDiaGiaRS("DiaFinal");
        private readonly NumericoAnoGiaRS _mesEAnoDoMesReferencia = new NumericoAnoGiaRS("MesEAno");
        private readonly NumericoCodigoIdentificacaoGiaRS _iscricaoEstadual = new NumericoCodigoIdentificacaoGiaRS("IE", 10);
        private readonly NumericoGiaRS _sequencia = new NumericoGiaRS("Sequencia", 4, true, true);

        private readonly AlphaGiaRS _idRegistro = new AlphaGiaRS("ID_Registro", 4);
        private readonly NumericoCodigoIdentificacaoGiaRS _qtdeOcorrencia = new NumericoCodigoIdentificacaoGiaRS("Qtde_Ocorrencias", 2);
        private readonly NumericoGiaRS _cgcDestino = new NumericoGiaRS("CGC_Destino", 10, true, true, 2);
        private readonly NumericoGiaRS _codigo = new NumericoGiaRS("Codigo", 3, true, true, 2);
        private readonly NumericoGiaRS _valorCredito = new NumericoGiaRS("Valor_Credito", 13, true, true, 2);

        

        public AnexoVI(IParametroGiaRS parametroGiaRs, List<IRegistroMovimentoGia> registroMovimentoGias) 
            : base("")
        {
            _parametroGiaRs = parametroGiaRs;
            _registroMovimentoGias = registroMovimentoGias;

            // Fixed values are set first, then AddFields fixes the column order of every line,
            // then the child records are attached.
            SetCamposFixos();
            AddFields();
            AddRecords(registroMovimentoGias.ToList<IRegistroGia>());
        }

        private void SetCamposFixos()
        {
            _tP.Value = "****";
            _versao.Value = "08";
            _idRegistro.Value = "X06";
            _qtdeOcorrencia.Value = "01";
        }

        /// <summary>
        /// Registration order here is the order in which the fields appear in each output line.
        /// </summary>
        private void AddFields()
        {
            this.AddField(_tP);
            this.AddField(_versao);
            this.AddField(_diaInicialMesReferencia);
            this.AddField(_diaFinalMesReferência);
            this.AddField(_mesEAnoDoMesReferencia);
            this.AddField(_iscricaoEstadual);
            this.AddField(_sequencia);
            this.AddField(_idRegistro);
            this.AddField(_qtdeOcorrencia);
            this.AddField(_cgcDestino);
            this.AddField(_codigo);
            this.AddField(_valorCredito);
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // Movements sharing entity, DocLanc year and month, state, registration and CFOP form
            // one group; two launches with the same CFOP to the same registration in one month
            // land together.
            var movimentosAgrupados = _parametroGiaRs
                .Movimentos
                .SomenteContribuicaoSocial()
                .GroupBy(c => new { c.Entidade, c.DocLanc.Year, c.DocLanc.Month, c.Estado, c.InscrEstadual, c.Cfop }
                );

            foreach (var movimentosAgrupado in movimentosAgrupados)
            {
                if (movimentosAgrupado.IsEmpty())
                {
                    return;
                }

                _diaInicialMesReferencia.Value = _parametroGiaRs.DataInicial;
                _diaFinalMesReferência.Value = _parametroGiaRs.DataFinal;
                _mesEAnoDoMesReferencia.Value = _parametroGiaRs.DataReferencia;
                _iscricaoEstadual.Value = _parametroGiaRs.Entidade.IE;



                // The destination field takes the group's InscrEstadual key.
                _cgcDestino.Value = movimentosAgrupado.Key.InscrEstadual;

                var cfop = movimentosAgrupado.Key.Cfop;
                var movimentosComSaldoCredor = movimentosAgrupado
                    .Where(v => v.SaldoCredor > 0)
                    .ToList();

                // A group with no movement whose SaldoCredor is above zero writes no line and
                // consumes no sequence number, because GetSequencial is only called after this
                // check.
                if (movimentosComSaldoCredor.IsEmpty())
                {
                    continue;
                }
                _sequencia.Value = _parametroGiaRs.GetSequencial();

                // The item is found by Codigo to get its NCM, and the first annex entry matching
                // that NCM and the group CFOP supplies DetalheCodigo. With no match,
                // FirstOrDefault yields the default key, so all unmatched movements share one
                // subgroup.
                var movimentosPorCodigo = movimentosComSaldoCredor.GroupBy(movimento =>
                {
                    var ncm = _parametroGiaRs.Items.Where(i => i.Codigo == movimento.Item).Select(v => v.CodigoNcm).FirstOrDefault();
                    return _parametroGiaRs.AnexosGiaRses.Where(v => v.CodigoNcm == ncm && v.CodigoCfop == cfop).Select(v => v.DetalheCodigo).FirstOrDefault();
                }).ToList();

                // The first code subgroup reuses the sequence number fetched above; each later
                // subgroup fetches a new one, so every line gets its own number.
                var primeiro = true;
                foreach (var grupoCodigo in movimentosPorCodigo)
                {
                    if (!primeiro)
                        _sequencia.Value = _parametroGiaRs.GetSequencial();
                    primeiro = false;

                    _codigo.Value = grupoCodigo.Key;

                    // With one code subgroup, the total covers the whole group, including
                    // non-positive balances. With several, each subgroup sums only its
                    // positive-balance movements. Balances 50, 30 and -10 in a single subgroup
                    // give 70, not 80.
                    _valorCredito.Value = movimentosPorCodigo.Count == 1 ? movimentosAgrupado.Sum(c => c.SaldoCredor) : grupoCodigo.Sum(c => c.SaldoCredor);

                    // The movements handed to the child records follow the same
                    // single-versus-several choice as the credit total.
                    var movimentosAgrupadoList = movimentosPorCodigo.Count == 1 ? movimentosAgrupado.ToList() : grupoCodigo.ToList();
                    AppendLine(stringBuilder, builder =>
                    {
                        // Every child record appends into the builder, using the list chosen
                        // above.
                        _registroMovimentoGias.ForEach(c => c.Append(builder, movimentosAgrupadoList));
                    });
                }
            }

        }

    }
}
