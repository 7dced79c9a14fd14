/*
 * Writes the X15 lines of the GIA-RS file, one for each Gia code and adjustment ID pair whose
 * adjustment has group "0". The constructor fills the constant fields (TP, version, record ID,
 * occurrence count and the period dates taken from the parameter object) and registers the twelve
 * fields in declaration order. Append(stringBuilder, movimentos) walks the parameter's adjustment
 * data, refills the per-line fields and calls AppendLine once per qualifying group. The same field
 * objects are reused from line to line, so every value that varies must be reset before each
 * AppendLine.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.Comum.Extensions;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.Fiscal;
using GaldeZa.DI.GIA.GiaRS.Campos;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.GIA.GiaRS
{
    public class AnexoXV : RegistroGiaRS, IRegistroMovimentoGia
    {
        #region Campos

        private readonly IParametroGiaRS _parametroGiaRs;
        private readonly AlphaGiaRS _tP = new AlphaGiaRS("TP", 4);
        private readonly AlphaGiaRS _versao = new AlphaGiaRS("Versao", 2);
        private readonly NumericoDiaGiaRS _diaInicialMesReferencia = new NumericoDiaGiaRS("DiaInicial", true);
        private readonly NumericoDiaGiaRS _diaFinalMesReferência = new NumericoDiaGiaRS("DiaFinal", true);
        private readonly NumericoAnoGiaRS _mesEAnoDoMesReferencia = new NumericoAnoGiaRS("MesEAno", true);
        private readonly NumericoCodigoIdentificacaoGiaRS _iscricaoEstadual = new NumericoCodigoIdentificacaoGiaRS("IE", 10);
        private readonly NumericoGiaRS _sequencia = new NumericoGiaRS("Sequencia", 4, isMandatory:true);
        private readonly AlphaGiaRS _idRegistro = new AlphaGiaRS("ID_Registro", 4);
        private readonly NumericoCodigoIdentificacaoGiaRS _qtdeOcorrencia = new NumericoCodigoIdentificacaoGiaRS("Qtde_Ocorrencias", 2);
        private readonly NumericoCodigoIdentificacaoGiaRS _codigo = new NumericoCodigoIdentificacaoGiaRS("Codigo", 3);
        private readonly NumericoGiaRS _valorDebito = new NumericoGiaRS("Valor_Debito",13,scale:2,isFixed:true);
        private readonly AlphaGiaRS _especificacao = new AlphaGiaRS("Escpecificacao", 60);
        
        #endregion

        public AnexoXV(IParametroGiaRS parametroGiaRs) 
            : base("")
        {
            // Assigned before SetCamposFixos runs, because that method reads the period dates from
            // it; swapping the two calls would dereference a null field.
            _parametroGiaRs = parametroGiaRs;

            SetCamposFixos();
            AddFields();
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
            AddField(_valorDebito);
            AddField(_especificacao);
        }

        private void SetCamposFixos()
        {
            _tP.Value = "****";
            _versao.Value = "08";
            _idRegistro.Value = "X15";
            _qtdeOcorrencia.Value = "01";
            // The dates are read once, at construction, so the parameter must already hold them
            // when the record is built.
            _diaInicialMesReferencia.Value = _parametroGiaRs.DataInicial;
            _diaFinalMesReferência.Value = _parametroGiaRs.DataFinal;
            _mesEAnoDoMesReferencia.Value = _parametroGiaRs.DataReferencia;
            _especificacao.Value = String.Empty;
        }

        public override void Append(IStringBuilder stringBuilder)
        {
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        { 
            // Only the first establishment's UF is used; with no establishments this is the
            // default value, and the filter below keeps only entries whose UF equals it.
            var ufEstabelecimento = _parametroGiaRs.Estabelecimentos.Select(c => c.UF).FirstOrDefault();

            // Grouping by Gia code and adjustment ID makes repeated UF entries with the same pair
            // produce a single line.
            var ajustesApuracaoUf = _parametroGiaRs.AjusteApuracaoUfs.Where(c => c.UF == ufEstabelecimento)
                .GroupBy(c => new {c.Gia, c.AjusteApuracaoID});

            foreach (var ajusteApuracaoUf in ajustesApuracaoUf)
            {
                var ajustes = _parametroGiaRs.AjusteApuracaos.Where(c => c.Grupo == "0" 
                                                                         && c.ID == ajusteApuracaoUf.Key.AjusteApuracaoID).ToList();

                if (ajustes.Count > 0)
                {
                    _iscricaoEstadual.Value = _parametroGiaRs.Entidade.IE;
                    // Called once per written line and never for groups that are skipped.
                    _sequencia.Value = _parametroGiaRs.GetSequencial();

                    _codigo.Value =  ajusteApuracaoUf.Key.Gia;
                    _especificacao.Value = String.Empty;

                    // Every entry in ajustes was filtered to the group's ID, so each pass computes
                    // the same sum; for example, ICMS movements of 10.00 and 5.50 for that ID give
                    // Valor_Debito 15.50.
                    foreach (var ajusteApuracao in ajustes)
                    {
                        IEnumerable<AjusteApuracaoMovimento> ajustesMovimentosIcms = _parametroGiaRs.AjusteApuracaoIcms
                            .Where(v => v.AjusteApuracao == ajusteApuracao.ID);

                        _valorDebito.Value = ajustesMovimentosIcms.Sum(v => v.Valor);
                    }

                    AppendLine(stringBuilder);
                }
            }
        }
    }
}
