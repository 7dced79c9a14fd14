/*
 * Writes import complement lines for the movements a parent record hands over through
 * Append(builder, movimentos). Only import movements are kept. When there are none, nothing is
 * written. The rest are grouped by import document type, document number and drawback number, and
 * each group gives one line with its PIS and COFINS summed.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.Tipos;
using GaldeZa.Dominio.Extentions;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.PisCofins.BlocoC
{
    /// <summary>
    /// Registro C199: INFORMAÇÃO COMPLEMENTAR DOS DOCUMENTOS FISCAIS QUANDO DAS OPERAÇÕES DE IMPORTAÇÃO (CÓDIGO 01)
    /// </summary>
    public class RegistroC199 : Sped.Registro, IRegistroMovimentoFilho
    {
        private List<Movimento> _movimentos;
        private readonly Alpha _tipoDocumento = new Alpha( "COD_DOC_IMP", 255, false, true );
        private readonly Alpha _numeroDocumento = new Alpha( "NUM_DOC_IMP", 255, false, true );
        private readonly Numerico _valorPis = new Numerico( "VL_PIS_IMP", 19, false, false, 2 );
        private readonly Numerico _valorCofins = new Numerico( "VL_COFINS_IMP", 19, false, false, 2 );
        private readonly Alpha _numeroDrawBack = new Alpha( "NUM_DOC_IMP", 255, false, true );

        public RegistroC199() : base( "C199" )
        {
            AddFields();
        }

        private void AddFields()
        {
            AddField( _tipoDocumento );
            AddField( _numeroDocumento );
            AddField( _valorPis );
            AddField( _valorCofins );
            AddField( _numeroDrawBack );

        }

        public override void Append( IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var movimentos = _movimentos.SomenteImportacao().ToList();

            if(movimentos.IsEmpty())
            {
                return;
            }

            // Example: three movements under one document number and no drawback give one line
            // with their PIS and COFINS summed.
            foreach(var movimento in movimentos.GroupBy( c => new
            {
                c.TipoDocumentoImportacao,c.NumeroDocumentoImportacao,c.NumeroDrawBack
            } ))
            {
                _tipoDocumento.Value = movimento.Key.TipoDocumentoImportacao;
                // Grouping uses the raw number, but symbols and accents are removed before it is
                // written. Two raw numbers that differ only in symbols therefore give two lines
                // with the same written number.
                _numeroDocumento.Value = movimento.Key.NumeroDocumentoImportacao.NoSimbols().NoAccents();
                _numeroDrawBack.Value = movimento.Key.NumeroDrawBack;
                _valorPis.Value = movimento.Sum( c => c.ValorPis );
                _valorCofins.Value = movimento.Sum( c => c.ValorCofins );
                AppendLine( stringBuilder );
            }
        }

        public void Append( IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            _movimentos = movimentos;
            Append( stringBuilder );
        }
    }
}
