/*
 * Defines the F205 record as a Registro that also implements IRegistroMovimentoFilho, holding
 * seventeen readonly Numerico fields, each built from a fixed name string, a size and further
 * arguments. Field initializers run when the instance is created, so every field already exists
 * when the constructor passes "F205" to the base class and calls AddiFields. AddiFields then
 * registers each field through AddField, and the written sequence of those calls is the only place
 * in this class that sets the position of each field among those registered.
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
    /// <summary>
    /// The fields form three groups: five cost and base values, then a PIS group and a COFINS group
    /// of the same shape, each a CST code, a rate and four credit values.
    /// </summary>
    public class RegistroF205 : Registro, IRegistroMovimentoFilho
    {
        #region Campos

#region Campo - VL_CUS_INC_ACUM_ANT 

		/// <summary>
		/// Every money field in this record passes size 19 followed by true, false, 2, so a new
		/// value field would match this pattern.
		/// </summary>
		private readonly Numerico _vlrTotalCustoIncAcumMesAnterior =
			new Numerico("VL_CUS_INC_ACUM_ANT", 19, true, false, 2);

#endregion 

#region Campo - VL_CUS_INC_PER_ESC 

		private readonly Numerico _vlrTotalCustoIncNoMes =
			new Numerico("VL_CUS_INC_PER_ESC", 19, true, false, 2);

#endregion 

#region Campo - VL_CUS_INC_ACUM 

		private readonly Numerico _vlrTotalCustoIncAcumAte =
			new Numerico("VL_CUS_INC_ACUM", 19, true, false, 2);

#endregion 

#region Campo - VL_EXC_BC_CUS_INC_ACUM 

		private readonly Numerico _parcelaCustoIncAcumulado =
			new Numerico("VL_EXC_BC_CUS_INC_ACUM", 19, true, false, 2);

#endregion 

#region Campo - VL_BC_CUS_INC 

		private readonly Numerico _vlrBcCustoIncorrio =
			new Numerico("VL_BC_CUS_INC", 19, true, false, 2);

#endregion 

#region Campo - CST_PIS 

		/// <summary>
		/// The CST code differs from the money fields only in size 2 and a last argument of 0.
		/// </summary>
		private readonly Numerico _codigoSitTribPis =
			new Numerico("CST_PIS", 2, true, false, 0);

#endregion 

#region Campo - ALIQ_PIS 

		/// <summary>
		/// The rate uses size 8 and a last argument of 4, the only fields here with that pair.
		/// </summary>
		private readonly Numerico _aliquotaPis =
			new Numerico("ALIQ_PIS", 8, true, false, 4);

#endregion 

#region Campo - VL_CRED_PIS_ACUM 

		private readonly Numerico _vlrCreditoAcumPisIncorrido =
			new Numerico("VL_CRED_PIS_ACUM", 19, true, false, 2);

#endregion 

#region Campo - VL_CRED_PIS_DESC_ANT 

		private readonly Numerico _vlrCreditoPisDescAteAnterior =
			new Numerico("VL_CRED_PIS_DESC_ANT", 19, true, false, 2);

#endregion 

#region Campo - VL_CRED_PIS_DESC 

		private readonly Numerico _parcelaPisDescontarNoPeriodo =
			new Numerico("VL_CRED_PIS_DESC", 19, true, false, 2);

#endregion 

#region Campo - VL_CRED_PIS_DESC_FUT 

		private readonly Numerico _parcelaPisDescontarFuturo =
			new Numerico("VL_CRED_PIS_DESC_FUT", 19, true, false, 2);

#endregion 

#region Campo - CST_COFINS 

		/// <summary>
		/// The COFINS group repeats the PIS group above, field for field and with the same
		/// arguments.
		/// </summary>
		private readonly Numerico _codigoSitTribCofins =
			new Numerico("CST_COFINS", 2, true, false, 0);

#endregion 

#region Campo - ALIQ_COFINS 

		private readonly Numerico _aliquotaCofins =
			new Numerico("ALIQ_COFINS", 8, true, false, 4);

#endregion 

#region Campo - VL_CRED_COFINS_ACUM 

		private readonly Numerico _vlrCreditoAcumCofinsIncorrido =
			new Numerico("VL_CRED_COFINS_ACUM", 19, true, false, 2);

#endregion 

#region Campo - VL_CRED_COFINS_DESC_ANT 

		private readonly Numerico _vlrCreditoCofinsDescAteAnterior =
			new Numerico("VL_CRED_COFINS_DESC_ANT", 19, true, false, 2);

#endregion 

#region Campo - VL_CRED_COFINS_DESC 

		private readonly Numerico _parcelaCofinsDescontarNoPeriodo =
			new Numerico("VL_CRED_COFINS_DESC", 19, true, false, 2);

#endregion 

#region Campo - VL_CRED_COFINS_DESC_FUT 

		private readonly Numerico _parcelaCofinsDescontarFuturo =
			new Numerico("VL_CRED_COFINS_DESC_FUT", 19, true, false, 2);

#endregion 


		#endregion

/// <summary>
/// The tag string goes to the base constructor before any field is registered.
/// </summary>
public RegistroF205() : base("F205")
{
    AddiFields();
}

/// <summary>
/// Adding, removing or moving a field means changing both its declaration and its AddField call,
/// because a declared field is not registered until it is passed to AddField here.
/// </summary>
private void AddiFields()
{
    AddField(_vlrTotalCustoIncAcumMesAnterior);
    AddField(_vlrTotalCustoIncNoMes);
    AddField(_vlrTotalCustoIncAcumAte);
    AddField(_parcelaCustoIncAcumulado);
    AddField(_vlrBcCustoIncorrio);
    AddField(_codigoSitTribPis);
    AddField(_aliquotaPis);
    AddField(_vlrCreditoAcumPisIncorrido);
    AddField(_vlrCreditoPisDescAteAnterior);
    AddField(_parcelaPisDescontarNoPeriodo);
    AddField(_parcelaPisDescontarFuturo);
    // The COFINS calls follow the PIS calls in the same inner sequence: CST, rate, then four
    // credit values.
    AddField(_codigoSitTribCofins);
    AddField(_aliquotaCofins);
    AddField(_vlrCreditoAcumCofinsIncorrido);
    AddField(_vlrCreditoCofinsDescAteAnterior);
    AddField(_parcelaCofinsDescontarNoPeriodo);
    AddField(_parcelaCofinsDescontarFuturo);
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
