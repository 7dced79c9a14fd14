/*
 * Defines the C609 record with two fields, process number and origin indicator, registered once in
 * the constructor. A parent hands it each group's movements through Append(builder, movimentos).
 * That overload stores the list in _movimentos and then calls the override.
 */
using System.Collections.Generic;
using GaldeZa.Dominio.Extentions;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.PisCofins.BlocoC
{
    /// <summary>
    /// Registro C609: PROCESSO REFERENCIADO
    /// </summary>
    public class RegistroC609 : Sped.Registro, IRegistroMovimentoFilho
    {
        private List<Movimento> _movimentos;
        private readonly Alpha _numeroProcesso = new Alpha( "NUM_PROC", 20, false, true );
        private readonly Alpha _indicadorOrigemProcesso = new Alpha( "IND_PROC", 1, false, true );

        public RegistroC609() : base( "C609" )
        {
            AddFields();
        }

        private void AddFields()
        {
            AddField( _numeroProcesso );
            AddField( _indicadorOrigemProcesso );

        }

        public override void Append( IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {

        }

        public void Append( IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            _movimentos = movimentos;
            Append( stringBuilder );
        }
    }
}
