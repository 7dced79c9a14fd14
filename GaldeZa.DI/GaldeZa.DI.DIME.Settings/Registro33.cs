/*
 * Writes the DIME record 33 lines, each under quadro 12, for amounts due. Append emits one line
 * per ICMS detail, one per ICMS-ST detail with UF "SC", and one per sub-apuração detail with a
 * nonzero amount to pay. It then adds at most one fundo social line and one FUMDES line. All lines
 * reuse the seven field objects, so every value is set before each AppendLine call, and a value
 * left unset would carry over from the previous line. Receita and class codes of detail lines come
 * from ObterClasseDeVencimento, which looks up the store's configured classes by receita code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;
using Alpha = GaldeZa.DI.Sped.Campos.Alpha;

namespace GaldeZa.DI.DIME.Settings
{
    public class Registro33 : RegistroDime, IRegistroMovimentoDime
    {
        private readonly IDimeStore _dimeStore;
        
        #region Campos
        private readonly Alpha _quadro = new Alpha("quadro", 2, false);
        private readonly NumericoCodigoIdentificacao _origemRecolhimento = new NumericoCodigoIdentificacao("item", 1, true);
        private readonly NumericoGiaSp _codigoReceita = new NumericoGiaSp("Codigo", 4, false, true, 0);
        private readonly NumericoData _dataVencimento = new NumericoData("Data Vencimento", true);
        private readonly NumericoGiaSp _valor = new NumericoGiaSp("Valor", 17, false, true, 2);
        private readonly NumericoGiaSp _codigoClasse = new NumericoGiaSp("Codigo Classe", 5, false, true, 0);
        private readonly NumericoGiaSp _numeroRegistro = new NumericoGiaSp("numero registro", 15, false, true, 0);
        #endregion Campos

        /// <summary>
        /// Class code used for a detail whose receita code has no configured
        /// ClasseDeVencimentoDoCodigoDaReceita; see ObterClasseDeVencimento.
        /// </summary>
        private const int CLASSE_VENCIMENTO_IMPOSTO = 10014;

        public Registro33(IDimeStore dimeStore)
            : base("33")
        {
            _dimeStore = dimeStore;
            AddFields();
        }

        /// <summary>
        /// Registers the fields with the base class in this order. It is called once from the
        /// constructor, so the same instances are written for every line.
        /// </summary>
        private void AddFields()
        {
            AddField<Alpha>(_quadro);
            AddField<NumericoCodigoIdentificacao>(_origemRecolhimento);
            AddField<NumericoGiaSp>(_codigoReceita);
            AddField<NumericoData>(_dataVencimento);
            AddField<NumericoGiaSp>(_valor);
            AddField<NumericoGiaSp>(_codigoClasse);
            AddField<NumericoGiaSp>(_numeroRegistro);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            // With no movement the method writes nothing at all, including the fundo social and
            // FUMDES lines, which are only reached at the end.
            if (_dimeStore.NaoPossuiMovimento())
            {
                return;
            }
            foreach (var detalhe in _dimeStore.ResumoApuracaoIcmsDetalhe)
            {
                var classe = ObterClasseDeVencimento(detalhe);
                _quadro.Value = "12";
                // Origin comes from the matched class; an unmatched code gets the class built as a
                // fallback in ObterClasseDeVencimento.
                _origemRecolhimento.Value = classe.Origem;
                // The receita field takes at most the first four characters of the code after
                // NoSimbols has stripped it, and a shorter stripped code is used whole; a stripped
                // code "123412345" gives "1234".
                var codigoReceita =  classe.CodigoDaReceita.NoSimbols();
                    
                //limitação no manual DIME
                if(!string.IsNullOrEmpty(classe.CodigoDaReceita) && classe.CodigoDaReceita.NoSimbols().Length >= 4)
                {
                    codigoReceita =  classe.CodigoDaReceita.NoSimbols().Substring(0, 4);
                }
                _codigoReceita.Value = codigoReceita;
                _dataVencimento.Value = detalhe.DataVencimentoObrigacao;
                _valor.Value = detalhe.ValorRecolher;
                // The class defaults to the class's ClasseDeConsumo, but a stripped receita code
                // of nine or more characters supplies its own class in characters five to nine:
                // "123412345" gives "12345".
                var codigoClasse = classe.ClasseDeConsumo.NoSimbols();
                if (!string.IsNullOrEmpty(classe.CodigoDaReceita) && classe.CodigoDaReceita.NoSimbols().Length >= 9)
                {
                    codigoClasse =  classe.CodigoDaReceita.NoSimbols().Substring(4, 5);
                }
                _codigoClasse.Value = codigoClasse;
                _numeroRegistro.Value = detalhe.DocumentoTributario.NoSimbols();
                AppendLine(stringBuilder);
            }

            // Only ST details with UF "SC" are written, all with origin 2; the receita and class
            // rules match the loop above.
            foreach (var detalhe in _dimeStore.ResumoApuracaoIcmsStDetalhe.Where(c => c.UF == "SC"))
            {

                var classe = ObterClasseDeVencimento(detalhe);
                _quadro.Value = "12";
                _origemRecolhimento.Value = "2";
                var codigoReceita =  classe.CodigoDaReceita.NoSimbols();
                //limitação no manual DIME
                if(!string.IsNullOrEmpty(classe.CodigoDaReceita) && classe.CodigoDaReceita.NoSimbols().Length >= 4)
                {
                    codigoReceita =  classe.CodigoDaReceita.NoSimbols().Substring(0, 4);
                }
                _codigoReceita.Value = codigoReceita;
                _dataVencimento.Value = detalhe.DataVencimentoObrigacao;
                _valor.Value = detalhe.ValorRecolher;
                var codigoClasse = classe.ClasseDeConsumo.NoSimbols();
                if (!string.IsNullOrEmpty(classe.CodigoDaReceita) && classe.CodigoDaReceita.NoSimbols().Length >= 9)
                {
                    codigoClasse =  classe.CodigoDaReceita.NoSimbols().Substring(4, 5);
                }
                _codigoClasse.Value = codigoClasse;
                _numeroRegistro.Value = detalhe.DocumentoTributario.NoSimbols();
                AppendLine(stringBuilder);
            }
            
            foreach (var detalhe in _dimeStore.ResumoApuracaoIcmsDetalheSubApuracao)
            {
                
                // Sub-apuração details with nothing to pay produce no line.
                if(detalhe.ValorRecolher == 0m) continue;
                
                var classe = ObterClasseDeVencimento(detalhe);
                _quadro.Value = "12";
                _origemRecolhimento.Value = "3";
                // Unlike the loops above, a receita code shorter than four stripped characters
                // leaves the field empty instead of using it whole, and the class falls back to
                // "10421" instead of ClasseDeConsumo.
                string codigoReceita = string.Empty;
                //limitação no manual DIME
                if(!string.IsNullOrEmpty(classe.CodigoDaReceita) && classe.CodigoDaReceita.NoSimbols().Length >= 4)
                {
                    codigoReceita =  classe.CodigoDaReceita.NoSimbols().Substring(0, 4);
                }
                _codigoReceita.Value = codigoReceita;
                _dataVencimento.Value = detalhe.DataVencimentoObrigacao;
                _valor.Value = detalhe.ValorRecolher;
                string codigoClasse = "10421";
                if (!string.IsNullOrEmpty(classe.CodigoDaReceita) && classe.CodigoDaReceita.NoSimbols().Length >= 9)
                {
                    codigoClasse =  classe.CodigoDaReceita.NoSimbols().Substring(4, 5);
                }
                _codigoClasse.Value = codigoClasse;
                _numeroRegistro.Value = detalhe.DocumentoTributario.NoSimbols();
                AppendLine(stringBuilder);
            }

            // The fund lines follow all detail lines, with fundo social written before FUMDES.
            EscreverRegistro33FundoSocial(stringBuilder);
            EscreverRegistro33Fumdes(stringBuilder);
        }

        /// <summary>
        /// Writes one origin 4 line for the fundo social with receita 3662 and class 19992, but
        /// only when Registro36Dime has entries and ValorFUNDOSocial is above zero; the document
        /// number is left empty.
        /// </summary>
        private void EscreverRegistro33FundoSocial(IStringBuilder stringBuilder)
        {
            if(!_dimeStore.Registro36Dime.Any())
                return;
            
            if(_dimeStore.ValorFUNDOSocial <= 0m)
                return;

            _quadro.Value = "12";
            _origemRecolhimento.Value = "4";
            _codigoReceita.Value = "3662";
            _dataVencimento.Value = ObterDataPadraoFundoSocialEFumdes(_dimeStore.DimeScSetting.DataVencimentoFundoSocial);
            _valor.Value =  _dimeStore.ValorFUNDOSocial;
            _codigoClasse.Value =  "19992";
            _numeroRegistro.Value = string.Empty;
            AppendLine(stringBuilder);
        }

        /// <summary>
        /// Same shape as the fundo social line, with receita 7137 and ValorFUMDES; the same
        /// Registro36Dime and positive-value conditions apply.
        /// </summary>
        private void EscreverRegistro33Fumdes(IStringBuilder stringBuilder)
        {
            if(!_dimeStore.Registro36Dime.Any())
                return;

            if(_dimeStore.ValorFUMDES <= 0m)
                return;

            _quadro.Value = "12";
            _origemRecolhimento.Value = "4";
            _codigoReceita.Value = "7137";
            _dataVencimento.Value = ObterDataPadraoFundoSocialEFumdes(_dimeStore.DimeScSetting.DataVencimentoFumdes);
            _valor.Value =  _dimeStore.ValorFUMDES;
            _codigoClasse.Value =  "19992";
            _numeroRegistro.Value = string.Empty;
            AppendLine(stringBuilder);
        }

        /// <summary>
        /// A due date whose date part equals DateTime.MinValue counts as unset and is replaced by
        /// the 20th of the month after DataFinal; for a period ending in month 12, AddMonths rolls
        /// to the 20th of month 1 of the next year. Any other date is returned as given, time part
        /// included.
        /// </summary>
        public DateTime ObterDataPadraoFundoSocialEFumdes(DateTime dataVencimento)
        {
            if (dataVencimento.Date == DateTime.MinValue.Date)
            {
                var dataFinal =  _dimeStore.DimeScSetting.DataFinal.AddMonths(1);
                return new DateTime(dataFinal.Year, dataFinal.Month, 20);
            }
            
            return dataVencimento;
        }
        
        /// <summary>
        /// Takes the first configured class whose CodigoDaReceita equals the detail's CodigoReceita
        /// exactly, so a duplicated code uses the earlier entry. With no match it builds a class
        /// from the detail's code, CLASSE_VENCIMENTO_IMPOSTO as text and the value 1.
        /// </summary>
        private ClasseDeVencimentoDoCodigoDaReceita ObterClasseDeVencimento(ApuracaoPeriodoDetalhe detalhe)
        {
            var classeDeVencimentoDoCodigoDaReceita = _dimeStore.ClasseDeVencimentoDoCodigoDaReceitas.FirstOrDefault(c=> c.CodigoDaReceita == detalhe.CodigoReceita);
            if (classeDeVencimentoDoCodigoDaReceita == null)
            {
                classeDeVencimentoDoCodigoDaReceita =  new ClasseDeVencimentoDoCodigoDaReceita(detalhe.CodigoReceita, CLASSE_VENCIMENTO_IMPOSTO.To<string>(), 1);
            }
            return classeDeVencimentoDoCodigoDaReceita;
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            throw new System.NotImplementedException();
        }
        
        /// <summary>
        /// When the fourth character is a hyphen the whole code is returned after NoSimbols.
        /// Otherwise a code of four or more characters is cut to its first four, so "12345678"
        /// gives "1234". A shorter, empty or null code is returned unchanged.
        /// </summary>
        public string FormatarCodigoReceita(string codigoReceita)
        {
            if (!string.IsNullOrEmpty(codigoReceita) && codigoReceita.Length > 3 && codigoReceita[3] == '-')
            {
                return codigoReceita.NoSimbols();
            }
            else if (!string.IsNullOrEmpty(codigoReceita) && codigoReceita.Length >= 4)
            {
                return codigoReceita.Substring(0, 4);
            }
            return codigoReceita;

        }
    }
}
