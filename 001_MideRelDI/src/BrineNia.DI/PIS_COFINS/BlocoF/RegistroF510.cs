using System.Collections.Generic;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.PisCofins.BlocoF
{
	public class RegistroF510: Sped.Registro, Sped.IRegistroEstabelecimento
	{
		private readonly Sped.Campos.Numerico _vlrTotalReceitaRecebida = new Sped.Campos.Numerico(campoSped: "VL_REC_CAIXA", tamanho: 19, obrigatorio: true, casasDecimais: 2);
	   
		private readonly Sped.Campos.Numerico _codigoSitTribPis = new Sped.Campos.Numerico(campoSped: "CST_PIS", tamanho: 2, obrigatorio: true, casasDecimais: 0);
		private readonly Sped.Campos.Numerico _valorDescontoPis = new Sped.Campos.Numerico(campoSped: "VL_DESC_PIS", tamanho: 19, casasDecimais: 2);
		private readonly Sped.Campos.Numerico _valorBcPis = new Sped.Campos.Numerico(campoSped: "QUANT_BC_PIS", tamanho: 19, casasDecimais: 3);
		private readonly Sped.Campos.Numerico _aliquotaReaisPis = new Sped.Campos.Numerico(campoSped: "ALIQ_PIS_QUANT", tamanho: 8, casasDecimais: 4);
		private readonly Sped.Campos.Numerico _valorPis = new Sped.Campos.Numerico(campoSped: "VL_PIS", tamanho: 19, casasDecimais: 2);
		
		private readonly Sped.Campos.Numerico _codigoSitTribCofins = new Sped.Campos.Numerico(campoSped: "CST_COFINS", tamanho: 2, obrigatorio: true, casasDecimais: 0);
		private readonly Sped.Campos.Numerico _valorDescontoCofins = new Sped.Campos.Numerico(campoSped: "VL_DESC_COFINS", tamanho: 19, casasDecimais: 2);
		private readonly Sped.Campos.Numerico _bcQuantidadeCofins = new Sped.Campos.Numerico(campoSped: "QUANT_BC_COFINS", tamanho: 19, casasDecimais: 3);
		private readonly Sped.Campos.Numerico _aliquotaReaisCofins = new Sped.Campos.Numerico(campoSped: "ALIQ_COFINS_QUANT", tamanho: 8, casasDecimais: 4);
		private readonly Sped.Campos.Numerico _valorCofins = new Sped.Campos.Numerico(campoSped: "VL_COFINS", tamanho: 19, casasDecimais: 2);
		
		private readonly Sped.Campos.Alpha _codigoModelo = new Sped.Campos.Alpha(campoSped: "COD_MOD", tamanho: 2);
		private readonly Sped.Campos.Numerico _cfop = new Sped.Campos.Numerico(campoSped: "CFOP", tamanho: 4, casasDecimais: 0);
		private readonly Sped.Campos.Alpha _codigoConta = new Sped.Campos.Alpha(campoSped: "COD_CTA", tamanho: 60);
		private readonly Sped.Campos.Alpha _informacaoComplementar = new Sped.Campos.Alpha(campoSped: "INFO_COMPL", tamanho: 255);

		public RegistroF510(List<Sped.IRegistroMovimentoFilho> registrosFilhos)
			:base("F510")
		{
			registrosFilhos.ForEach(c =>
			{
				Registros.Add((Sped.IRegistro)c);
			});

			AddiFields();
		}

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
