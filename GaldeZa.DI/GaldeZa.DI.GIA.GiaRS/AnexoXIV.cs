/*
 * Writes GIA-RS X14 credit lines, one for each adjustment code of the establishment's state that
 * has matching group "2" adjustments. The constructor fixes the constant fields and also copies
 * the reference-period dates from the parameter object at construction time. Append takes the
 * state of the first establishment and groups that state's adjustment links by the (Gia,
 * AjusteApuracaoID) pair. For each group with group "2" adjustments, it sets the IE, sequence,
 * code, specification and summed credit, then writes a line. The same field objects are reused and
 * overwritten for every line.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GaldeZa.DI.GIA.GiaRS.Campos;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.GIA.GiaRS
{
    public class AnexoXIV : RegistroGiaRS, IRegistroMovimentoGia
    {
        private readonly IParametroGiaRS _parametroGiaRs;
        private readonly AlphaGiaRS _tP = new AlphaGiaRS("TP", 4);
        private readonly AlphaGiaRS _versao = new AlphaGiaRS("Versao", 2);
        private readonly NumericoDiaGiaRS _diaInicialMesReferencia = new NumericoDiaGiaRS("DiaInicial");
        private readonly NumericoDiaGiaRS _diaFinalMesReferência = new NumericoDiaGiaRS("DiaFinal");
        private readonly NumericoAnoGiaRS _mesEAnoDoMesReferencia = new NumericoAnoGiaRS("MesEAno");
        private readonly NumericoCodigoIdentificacaoGiaRS _iscricaoEstadual = new NumericoCodigoIdentificacaoGiaRS("IE", 10);
        private readonly NumericoGiaRS _sequencia = new NumericoGiaRS("Sequencia", 4, true, true, 0);
        private readonly AlphaGiaRS _idRegistro = new AlphaGiaRS("ID_Registro", 4);
        private readonly NumericoCodigoIdentificacaoGiaRS _qtdeOcorrencia = new NumericoCodigoIdentificacaoGiaRS("Qtde_Ocorrencias", 2);
        /// <summary>
        /// Three-digit code filled from the group's Gia key.
        /// </summary>
        private readonly NumericoCodigoIdentificacaoGiaRS _codigo = new NumericoCodigoIdentificacaoGiaRS("Codigo", 3);
        private readonly NumericoGiaRS _valorCredito = new NumericoGiaRS("Valor_Credito", 13, true, true, 2);
        /// <summary>
        /// Sixty-character specification, blank unless the code ends in 99.
        /// </summary>
        private readonly AlphaGiaRS _especificacao = new AlphaGiaRS("Escpecificacao", 60);

        /// <summary>
        /// Unlike AnexoX, no child records are handed to the base class.
        /// </summary>
        public AnexoXIV(IParametroGiaRS parametroGiaRs) : base(String.Empty)
        {
            _parametroGiaRs = parametroGiaRs;
            SetCamposFixos();
            AddFields();
        }

        private void SetCamposFixos()
        {
            _tP.Value = "****";
            _versao.Value = "08";
            _idRegistro.Value = "X14";
            _qtdeOcorrencia.Value = "01";

            // The dates are read here rather than in Append, so the values present when the record
            // is built are used on every line it writes.
            _diaInicialMesReferencia.Value = _parametroGiaRs.DataInicial;
            _diaFinalMesReferência.Value = _parametroGiaRs.DataFinal;
            _mesEAnoDoMesReferencia.Value = _parametroGiaRs.DataReferencia;

            _especificacao.Value = string.Empty;           
        }

        /// <summary>
        /// Adiciona os campos na ordem que estão definidos 
        /// </summary>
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
            AddField(_especificacao);
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
           
            // Only the first establishment's UF is used; with an empty list FirstOrDefault returns
            // the type's default, and only links carrying that UF match.
            var ufEstabelecimento = _parametroGiaRs.Estabelecimentos.Select(c => c.UF).FirstOrDefault();
            // Rows sharing the same Gia and AjusteApuracaoID collapse into one group, while one
            // Gia with two IDs gives two groups and two lines.
            var ajusteApuracaoUfs = _parametroGiaRs.AjusteApuracaoUfs
                .Where(c => c.UF == ufEstabelecimento).GroupBy(c => new { c.Gia, c.AjusteApuracaoID });
          

            foreach (var ajusteApuracaoUf in ajusteApuracaoUfs)
            {
                // Only adjustments in group "2" with the group's ID count; if none match, this
                // group writes nothing.
                var ajustes = _parametroGiaRs.AjusteApuracaos
                    .Where(c => c.Grupo == "2" && c.ID == ajusteApuracaoUf.Key.AjusteApuracaoID).ToList();
             

                if (ajustes.Count > 0)
                {
                    _iscricaoEstadual.Value = _parametroGiaRs.Entidade.IE;
                    // A sequence number is consumed only for groups that actually produce a line.
                    _sequencia.Value = _parametroGiaRs.GetSequencial();
                    _codigo.Value = ajusteApuracaoUf.Key.Gia;

                    // The code is formatted with the invariant culture before the suffix test, so
                    // a Gia of 399 gives "OUTROS" and 150 gives a blank.
                    if(ajusteApuracaoUf.Key.Gia.ToString(CultureInfo.InvariantCulture).EndsWith("99"))
                    {
                        _especificacao.Value = "OUTROS";
                    }
                    else
                    {
                        // The reset is needed because the field keeps the previous group's text.
                        _especificacao.Value = string.Empty;
                    }

                    foreach (var ajusteApuracao in ajustes)
                    {
                        // Every entry in ajustes carries the group's AjusteApuracaoID, so each
                        // pass sums the same ICMS adjustment values; if there are none, Sum yields
                        // 0.
                        var valoresIcmsAjuste = _parametroGiaRs.AjusteApuracaoIcms.Where(v => v.AjusteApuracao == ajusteApuracao.ID);
                        _valorCredito.Value = valoresIcmsAjuste.Sum(c => c.Valor);
                    }

                    // One line per qualifying group, written with the credit total just computed.
                    AppendLine(stringBuilder);
                }
            }
        }
    }
}
