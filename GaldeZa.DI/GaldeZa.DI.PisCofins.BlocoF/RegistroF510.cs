/*
 * Defines the F510 record: a mandatory revenue amount, then a PIS group and a COFINS group built
 * on quantity bases and per-unit rates, followed by model, CFOP, account code and complementary
 * text. The constructor first attaches the given child records to the base's Registros collection
 * and then registers the fifteen fields under code "F510". Each tax group holds a mandatory
 * situation code, a discount, a quantity base, a rate and a tax amount.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.PisCofins.BlocoF
{
	public class RegistroF510: Sped.Registro, Sped.IRegistroEstabelecimento
	{
		private readonly Sped.Campos.Numerico _vlrTotalReceitaRecebida = new Sped.Campos.Numerico(name: "VL_REC_CAIXA", length: 19, isMandatory: true, scale: 2);
	   
		private readonly Sped.Campos.Numerico _codigoSitTribPis = new Sped.Campos.Numerico(name: "CST_PIS", length: 2, isMandatory: true, scale: 0);
		private readonly Sped.Campos.Numerico _valorDescontoPis = new Sped.Campos.Numerico(name: "VL_DESC_PIS", length: 19, scale: 2);
		/// <summary>
		/// Unlike F500, the base fields here are quantities with three decimals. The ALIQ_PIS_QUANT
		/// and ALIQ_COFINS_QUANT rates keep four decimals.
		/// </summary>
		private readonly Sped.Campos.Numerico _valorBcPis = new Sped.Campos.Numerico(name: "QUANT_BC_PIS", length: 19, scale: 3);
		private readonly Sped.Campos.Numerico _aliquotaReaisPis = new Sped.Campos.Numerico(name: "ALIQ_PIS_QUANT", length: 8, scale: 4);
		private readonly Sped.Campos.Numerico _valorPis = new Sped.Campos.Numerico(name: "VL_PIS", length: 19, scale: 2);
		
		private readonly Sped.Campos.Numerico _codigoSitTribCofins = new Sped.Campos.Numerico(name: "CST_COFINS", length: 2, isMandatory: true, scale: 0);
		private readonly Sped.Campos.Numerico _valorDescontoCofins = new Sped.Campos.Numerico(name: "VL_DESC_COFINS", length: 19, scale: 2);
		private readonly Sped.Campos.Numerico _bcQuantidadeCofins = new Sped.Campos.Numerico(name: "QUANT_BC_COFINS", length: 19, scale: 3);
		private readonly Sped.Campos.Numerico _aliquotaReaisCofins = new Sped.Campos.Numerico(name: "ALIQ_COFINS_QUANT", length: 8, scale: 4);
		private readonly Sped.Campos.Numerico _valorCofins = new Sped.Campos.Numerico(name: "VL_COFINS", length: 19, scale: 2);
		
		private readonly Sped.Campos.Alpha _codigoModelo = new Sped.Campos.Alpha(name: "COD_MOD", length: 2);
		private readonly Sped.Campos.Numerico _cfop = new Sped.Campos.Numerico(name: "CFOP", length: 4, scale: 0);
		private readonly Sped.Campos.Alpha _codigoConta = new Sped.Campos.Alpha(name: "COD_CTA", length: 60);
		private readonly Sped.Campos.Alpha _informacaoComplementar = new Sped.Campos.Alpha(name: "INFO_COMPL", length: 255);

		public RegistroF510(List<Sped.IRegistroMovimentoFilho> registrosFilhos)
			:base("F510")
		{
			// Each child is cast to Sped.IRegistro before it is added. A child that does not also
			// implement IRegistro throws InvalidCastException at this point, and a null list
			// throws NullReferenceException before any field is registered.
			registrosFilhos.ForEach(c =>
			{
				Registros.Add((Sped.IRegistro)c);
			});

			AddiFields();
		}

		/// <summary>
		/// The base receives the fields in the order of these calls: the revenue amount, the five
		/// PIS fields, the five COFINS fields, and then the four descriptive fields.
		/// </summary>
		private void AddiFields()
		{
			AddField(_vlrTotalReceitaRecebida);
			AddField(_codigoSitTribPis);
			AddField(_valorDescontoPis);
			AddField(_valorBcPis);
			AddField(_aliquotaReaisPis);
			AddField(_valorPis);
			AddField(_codigoSitTribCofins);
			AddField(_valorDescontoCofins);
			AddField(_bcQuantidadeCofins);
			AddField(_aliquotaReaisCofins);
			AddField(_valorCofins);
			AddField(_codigoModelo);
			AddField(_cfop);
			AddField(_codigoConta);
			AddField(_informacaoComplementar);
		}

		public void Append(Sped.IStringBuilder stringBuilder, Sped.Models.Estabelecimento estabelecimento)
		{
		
		}

		public override void Append(Sped.IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
		{

		}
	}
}
