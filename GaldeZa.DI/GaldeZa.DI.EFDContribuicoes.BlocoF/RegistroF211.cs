/*
 * Defines the F211 record with two Alpha fields, NUM_PROC of size 20 and IND_PROC of size 1. The
 * constructor passes "F211" to the base class, and AddiFields then registers both fields in that
 * sequence.
 */
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped;
using System.Collections.Generic;
using GaldeZa.DI.Sped.Tabelas;
using GaldeZa.Tipos.Utilitarios;
using GaldeZa.DI.Infra.Constante;
using GaldeZa.Tipos.Interop.Enumerador.Sped;


namespace GaldeZa.DI.EFDContribuicoes.BlocoF
{
    public class RegistroF211 : Registro, IRegistroMovimentoFilho
    {
        #region Campos

#region Campo - NUM_PROC 

		/// <summary>
		/// Both Alpha fields pass false, true and null after the size, a different argument pattern
		/// from the Numerico fields of F205 and F210.
		/// </summary>
		private readonly Alpha _identificacaoProcesso =
			new Alpha("NUM_PROC", 20, false, true, null);

#endregion 

#region Campo - IND_PROC 

		private readonly Alpha _indicadorOrigemProcesso =
			new Alpha("IND_PROC", 1, false, true, null);

#endregion 


		#endregion

public RegistroF211() : base("F211")
{
    AddiFields();
}

private void AddiFields()
{
    // The process number is registered before its origin indicator.
    AddField(_identificacaoProcesso);
    AddField(_indicadorOrigemProcesso);
}

        #region Sobreposições GerarLinhaTxt
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        #endregion        

        #region Métodos

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {

        }


        #endregion
    }
}
