/*
 * Writes the H001 record as an indicator line built with 0, followed by every record in Registros
 * in list order.
 */
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.SefII.BlocoH
{
	public class RegistroH001 : RegistroAbertura
	{
		public RegistroH001() : base("H001")
		{
		}

		public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
		{
			AppendLineIndicadorMovimento(stringBuilder, 0);

			foreach (var registro in Registros)
			{
				registro.Append(stringBuilder);
			}
		}
	}
}
