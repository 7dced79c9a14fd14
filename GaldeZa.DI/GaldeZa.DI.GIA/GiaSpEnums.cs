/*
 * GIA-SP regime and type choices, each with None as default 0.
 */
namespace GaldeZa.DI.GIA
{
	public enum RegimeTributarioGiaSpEnum
	{
		None,
		RegimePeriodicoDeApuracao,
		RegimePorEstimativa,
		RegimePeriodicoDeApuracaoDispensado,
		SimplesSt
	}
	public enum TipoGiaSpEnum
	{
		None,
		Normal,
		Substitutiva,
		Coligida
	}
}
