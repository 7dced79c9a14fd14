/*
 * Builds X03 records of the RS GIA from all movements of the parameter object, grouped by
 * supplier, month, state, state registration and CFOP. Groups with no positive SaldoCredor are
 * skipped, and the rest are split by a detail code found through each item's NCM and the group's
 * CFOP. Each code group yields one line with the period dates, the declarant's registration, a
 * sequence number, the code and a credit value fixed at zero. Child records given to the
 * constructor append their data for the same movements inside each line's callback.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using GaldeZa.Tipos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.GIA.GiaRS.Campos;
using GaldeZa.DI.GIA.GiaRS.TabelasExternasGiaRs;
using GaldeZa.DI.GIA.GiaSP;

namespace GaldeZa.DI.GIA.GiaRS
{
    /// <summary>
    /// Registro X03 – Outros créditos do ICMS
    /// </summary>
    public class AnexoIII : RegistroGiaRS, IRegistroMovimentoGia
    {
        /// <summary>
        /// Supplies the movements, period dates, declarant data, lookup tables and sequence numbers
        /// used on every Append call.
        /// </summary>
        private readonly IParametroGiaRS _parametroGiaRs;
        /// <summary>
        /// Child records: the list is registered through AddRecords and is also called in Append
        /// with each code group's movements.
        /// </summary>
        private readonly List<IRegistroMovimentoGia> _registroMovimentos;

        #region Campos

        private readonly AlphaGiaRS _tP = new AlphaGiaRS("TP", 4);
        private readonly AlphaGiaRS _versao = new AlphaGiaRS("Versao", 2);
        private readonly NumericoDiaGiaRS _diaInicialMesReferencia = new NumericoDiaGiaRS("DiaInicial");
        private readonly NumericoDiaGiaRS _diaFinalMesReferência = new NumericoDiaGiaRS("DiaFinal");
        private readonly NumericoAnoGiaRS _mesEAnoDoMesReferencia = new NumericoAnoGiaRS("MesEAno");
        private readonly NumericoCodigoIdentificacaoGiaRS _iscricaoEstadual = new NumericoCodigoIdentificacaoGiaRS("IE", 10);
        private readonly NumericoGiaRS _sequencia = new NumericoGiaRS("Sequencia", 4, true, true, 0);
        private readonly AlphaGiaRS _idRegistro = new AlphaGiaRS("ID_Registro", 4);
        private readonly NumericoCodigoIdentificacaoGiaRS _qtdeOcorrencia = new NumericoCodigoIdentificacaoGiaRS("Qtde Ocorrencias", 2);
        private readonly NumericoGiaRS _codigo = new NumericoGiaRS("Codigo", 3, true, true, 2);
        private readonly NumericoGiaRS _valorCredito = new NumericoGiaRS("Valor_Credito", 13, true, true, 2);

        #endregion

        public AnexoIII(IParametroGiaRS parametroGiaRs, List<IRegistroMovimentoGia> registroMovimentoGias) : base("")
        {
            _parametroGiaRs = parametroGiaRs;
            _registroMovimentos = registroMovimentoGias;

            // Fixed values are set once; Append only rewrites the per-line fields.
            SetCamposFixos();
            AddFields();

            AddRecords(registroMovimentoGias.ToList<IRegistroGia>());
        }

        private void SetCamposFixos()
        {
            _tP.Value = "****";
            _versao.Value = "08";
            _idRegistro.Value = "X03";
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
            AddField(_codigo);
            AddField(_valorCredito);
        }

        /// <summary>
        /// Blocked because a movement list is required; callers must use the two-argument overload.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder)
        {
            throw new NotSupportedException();
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // Unlike X02, the movements are not pre-filtered to credits; only the SaldoCredor
            // check below narrows them.
            var movimentosCfopCreditos = _parametroGiaRs.Movimentos;
            var movimentosPorEntidadeMes = movimentosCfopCreditos.GroupBy(c => new { IdFornecedor = c.Entidade, Ano = c.DocLanc.Year, Mes = c.DocLanc.Month, c.Estado, c.InscrEstadual, c.Cfop }).ToList();

            foreach (var movimentosGrupo in movimentosPorEntidadeMes)
            {
                if(movimentosGrupo.IsEmpty())
                    return;

                _diaInicialMesReferencia.Value = _parametroGiaRs.DataInicial;
                _diaFinalMesReferência.Value = _parametroGiaRs.DataFinal;
                _mesEAnoDoMesReferencia.Value = _parametroGiaRs.DataReferencia;

                _iscricaoEstadual.Value = _parametroGiaRs.Entidade.IE;

                var cfop = movimentosGrupo.Key.Cfop;

                // A group is written only if at least one of its movements has a positive balance.
                var creditos = movimentosGrupo.Where(v => v.SaldoCredor > 0);

                if (creditos.IsEmpty())
                    continue;
                // This number serves the first code group; each later code group draws its own.
                _sequencia.Value = _parametroGiaRs.GetSequencial();

                // Detail code lookup goes from item code to NCM through Items, then from NCM plus
                // CFOP to DetalheCodigo through AnexosGiaRses. The first match is used, and
                // movements without a match share the default key.
                var creditosPorCodigo = creditos.GroupBy(m =>
                {
                    var ncm = _parametroGiaRs.Items.Where(i => i.Codigo == m.Item).Select(v => v.CodigoNcm).FirstOrDefault();
                    return _parametroGiaRs.AnexosGiaRses.Where(v => v.CodigoNcm == ncm && v.CodigoCfop == cfop).Select(v => v.DetalheCodigo).FirstOrDefault();
                }).ToList();

                // Keeps the first code group on the sequence number already drawn above.
                var primeiro = true;
                foreach (var grupoCodigo in creditosPorCodigo)
                {
                    if (!primeiro)
                        _sequencia.Value = _parametroGiaRs.GetSequencial();
                    primeiro = false;

                    _codigo.Value = grupoCodigo.Key;

                    // The credit value is always written as zero here, whatever the movements'
                    // balances are.
                    _valorCredito.Value = 0m;

                    // With a single code group, the child records get the full supplier group,
                    // including movements with no positive balance; otherwise they get only that
                    // code group.
                    var movimentoAgrupado = creditosPorCodigo.Count == 1 ? movimentosGrupo.ToList() : grupoCodigo.ToList();

                    // Each line is written through AppendLine, passing a callback in which every
                    // child record appends its output for the chosen movements.
                    AppendLine(stringBuilder, builder => {
                        _registroMovimentos.ForEach(c => c.Append(builder, movimentoAgrupado));
                    });
                }
            }
        }
    }
}
