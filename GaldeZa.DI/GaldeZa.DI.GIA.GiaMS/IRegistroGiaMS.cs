/*
 * A GIA-MS register that also carries its GiaMs parameter store.
 */
namespace GaldeZa.DI.GIA.GiaMS
{public interface IRegistroGiaMS : GaldeZa.DI.Sped.IRegistro
	{
	IStoreGiaMs ParametroGiaMs { get; set; }
	}
}
