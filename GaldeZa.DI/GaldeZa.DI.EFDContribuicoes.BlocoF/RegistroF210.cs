/*
 * Defines the F210 record with ten Numerico fields: four cost and base values, then a PIS group
 * and a COFINS group, each made of a CST code, a rate and a used credit value. As in F205, the
 * constructor passes the tag "F210" to the base class, and AddiFields registers the fields through
 * AddField in the sequence written.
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
    public class RegistroF210 : Registro, IRegistroMovimentoFilho
    {
        #region Campos

#region Campo - VL_CUS_ORC 

		private readonly Numerico _vlrTotalCustoOrcado =
			new Numerico("VL_CUS_ORC", 19, true, false, 2);

#endregion 

#region Campo - VL_EXC 

		private readonly Numerico _vlrPagamentos =
			new Numerico("VL_EXC", 19, true, false, 2);

#endregion 

#region Campo - VL_CUS_ORC_AJU 

		private readonly Numerico _vlrBcCustoOrcadoAjustado =
			new Numerico("VL_CUS_ORC_AJU", 19, true, false, 2);

#endregion 

#region Campo - VL_BC_CRED 

		private readonly Numerico _vlrBcCustoOrcadoAoMes =
			new Numerico("VL_BC_CRED", 19, true, false, 2);

#endregion 

#region Campo - CST_PIS 

		/// <summary>
		/// The CST codes keep true as the third argument, the same as the four cost values above.
		/// </summary>
		private readonly Numerico _codigoSitTribPis =
			new Numerico("CST_PIS", 2, true, false, 0);

#endregion 

#region Campo - ALIQ_PIS 

		/// <summary>
		/// Unlike the CST code and the cost values, the rate and the used credit pass false as the
		/// third argument, and the COFINS rate and credit below repeat this split.
		/// </summary>
		private readonly Numerico _aliquotaPis =
			new Numerico("ALIQ_PIS", 8, false, false, 4);

#endregion 

#region Campo - VL_CRED_PIS_UTIL 

		private readonly Numerico _vlrCreditoCustoPisUtilizado =
			new Numerico("VL_CRED_PIS_UTIL", 19, false, false, 2);

#endregion 

#region Campo - CST_COFINS 

		private readonly Numerico _codigoSitTribCofins =
			new Numerico("CST_COFINS", 2, true, false, 0);

#endregion 

#region Campo - ALIQ_COFINS 

		private readonly Numerico _aliquotaCofins =
			new Numerico("ALIQ_COFINS", 8, false, false, 4);

#endregion 

#region Campo - VL_CRED_COFINS_UTIL 

		private readonly Numerico _vlrCreditoCustoCofinsUtilizado =
			new Numerico("VL_CRED_COFINS_UTIL", 19, false, false, 2);

#endregion 


		#endregion

/// <summary>
/// The base class receives the tag before the fields are registered.
/// </summary>
public RegistroF210() : base("F210")
{
    AddiFields();
}

/// <summary>
/// The sequence of calls runs from the cost values through PIS to COFINS; moving one call changes
/// that field's position among the registered fields.
/// </summary>
private void AddiFields()
{
    AddField(_vlrTotalCustoOrcado);
    AddField(_vlrPagamentos);
    AddField(_vlrBcCustoOrcadoAjustado);
    AddField(_vlrBcCustoOrcadoAoMes);
    AddField(_codigoSitTribPis);
    AddField(_aliquotaPis);
    AddField(_vlrCreditoCustoPisUtilizado);
    AddField(_codigoSitTribCofins);
    AddField(_aliquotaCofins);
    AddField(_vlrCreditoCustoCofinsUtilizado);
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
