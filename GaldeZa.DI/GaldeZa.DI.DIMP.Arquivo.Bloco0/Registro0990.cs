/*
 * Closing record 0990 of block 0, built around the given register and ending lines with CR LF.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.DIMP.Arquivo.Bloco0
{
	public class Registro0990 : RegistroEncerramento
	{
		public Registro0990(IRegistro registro): base("0990", registro)
		{
			NewLineCharacter = "\r\n";
		}		
	}
}
