/*
 * Enumerations for FCont period, taxation form and special-situation choices.
 */
namespace GaldeZa.DI.FCont
{
	public enum FContApuracaoTrimestreEnum
	{
		ForaPeriodoEscrituracao,
		Real,
		Arbitrado,
		Presumido,
		Inativo
	}
	public enum FContFormaTributacaoEnum
	{
		/// <summary>
		/// Starts at 1, so the default value 0 matches no member.
		/// </summary>
		Real = 1,
		RealArbitrario,
		RealPresumido,
		RealPresumidoArbitrario
	}
	public enum FContInicioPeriodoEnum
	{
		InicioDiaAno,
		Abertura,
		ResultanteCisao,
		InicioObrigatoriedade
	}
	public enum FContSituacaoEspecialEnum
	{
		None,
		Cisao,
		Fusao,
		Incorporacao,
		Encerramento
	}
}
