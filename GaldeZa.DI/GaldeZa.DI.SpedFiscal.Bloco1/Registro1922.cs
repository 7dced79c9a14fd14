/*
 * Defines the 1922 and 1923 child records of 1921, each of which copies one adjustment movement
 * into its fields and writes a single line. The fields are instance state reused across lines and
 * Append writes whatever they last held. Callers must therefore call DefinirValoresNosCampos or
 * SetFields before each Append. Both Append methods ignore the parent keys.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Translate;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.ApuracaoAjustes;

namespace GaldeZa.DI.SpedFiscal.Bloco1
{
    public class Registro1922 : Registro
    {
        private readonly Alpha _numeroDocumento = new Alpha("NUM_DA", 255);
        private readonly Alpha _numeroProcesso = new Alpha("NUM_PROC", 15);
        private readonly Alpha _indicadorProcesso = new Alpha("IND_PROC", 1);
        private readonly Alpha _descricaoResumida = new Alpha("PROC", 255);
        private readonly Alpha _descricaoComp = new Alpha("TXT_COMPL", 255);

        private readonly IFiscalStore _fiscalStore;
        

        public Registro1922(IFiscalStore fiscalStore) : base("1922")
        {
            _fiscalStore = fiscalStore;
            AddFields();
        }

        
        private void AddFields()
        {
            AddField(_numeroDocumento);
            AddField(_numeroProcesso);
            AddField(_indicadorProcesso);
            AddField(_descricaoResumida);
            AddField(_descricaoComp);
        }

        /// <summary>
        /// Maps the movement onto the 1922 fields in layout order: the document number, the process
        /// number, the process origin as the process indicator, the process complement as PROC, and
        /// the movement's complement as TXT_COMPL.
        /// </summary>
        public void  DefinirValoresNosCampos(AjusteApuracaoMovimento ajusteApuracaoMovimento) {
            _numeroDocumento.Value = ajusteApuracaoMovimento.NumeroDocumento;
            _numeroProcesso.Value = ajusteApuracaoMovimento.ProcessoNumero;
            _indicadorProcesso.Value = ajusteApuracaoMovimento.OrigemProcessoFiscalId;
            _descricaoResumida.Value = ajusteApuracaoMovimento.ProcessoComplemento;
            _descricaoComp.Value = ajusteApuracaoMovimento.Complemento;
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            AppendLine(stringBuilder);
        }
    }

    public class Registro1923 : Registro
    {
        /// <summary>
        /// COD_PART and COD_MOD are declared with two extra flags that the other fields leave at
        /// their defaults.
        /// </summary>
        private readonly Alpha _codigoParticipante = new Alpha("COD_PART", 60, false, true);
        private readonly Alpha _codigoModelo = new Alpha("COD_MOD", 2, false, true);
        private readonly Alpha _serie = new Alpha("SER", 4);
        private readonly Alpha _subSerie = new Alpha("SUB", 3);
        private readonly Alpha _numeroDocumento = new Alpha("NUM_DOC", 9);
        private readonly NumericoData _data = new NumericoData("DT_DOC");
        private readonly Alpha _codigoItem = new Alpha("COD_ITEM", 60);
        private readonly Numerico _valorAjusteItem = new Numerico("VL_AJ_ITEM", 18, false, false, 2);
        private readonly Alpha _chaveAcesso = new Alpha("CHV_DOCe", 44);

        private readonly IFiscalStore _fiscalStore;

        public Registro1923(IFiscalStore fiscalStore) : base("1923") 
        {
            _fiscalStore = fiscalStore;
            AddFields();
        }

        /// <summary>
        /// Fills every 1923 field from one movement, and the movement's adjustment value becomes
        /// VL_AJ_ITEM. Since 1921 writes a 1923 line only for movements with a participant, the
        /// 1923 values of a code add up to the 1921 total only when every movement of that code has
        /// a participant.
        /// </summary>
        public void SetFields(AjusteApuracaoMovimento ajuste) {
            _codigoParticipante.Value = ajuste.Participante;
            _codigoModelo.Value = ajuste.ModeloFiscal;
            _serie.Value = ajuste.Serie;
            // SUB is always written empty, whatever the movement holds.
            _subSerie.Value = "";
            _numeroDocumento.Value = ajuste.NumeroDocumento;
            _data.Value = ajuste.DataDocumento;
            _codigoItem.Value = ajuste.Item;
            _valorAjusteItem.Value = ajuste.Valor;
            _chaveAcesso.Value = ajuste.ChaveAcesso;
        }

        private void AddFields()
        {
            AddField(_codigoParticipante);
            AddField(_codigoModelo);
            AddField(_serie);
            AddField(_subSerie);
            AddField(_numeroDocumento);
            AddField(_data);
            AddField(_codigoItem);
            AddField(_valorAjusteItem);
            AddField(_chaveAcesso);
        }


        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            AppendLine(stringBuilder);
        }
    }
}
