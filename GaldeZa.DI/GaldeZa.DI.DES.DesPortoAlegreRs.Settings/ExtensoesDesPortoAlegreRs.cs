/*
 * Converts a movement's data and internal codes into the single-value codes the Porto Alegre
 * layout expects. The methods are independent and hold no state. Each checks its input against
 * fixed values and returns a code string, falling back to a default when nothing matches.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DES.DesPortoAlegreRs.Settings
{
	public class ExtensoesDesPortoAlegreRs
	{
		public string LocalPrestacaoDesPortoAlegreRs(Movimento mov, List<Item> itensServico)
		{
			var item = itensServico.Where(c => c.Codigo == mov.Item);
			var itemObra = item.FirstOrDefault()?.ItemClass;
			var itemTerceiro = mov.RetOrgaoPublico;

			// With CodigoObra set, the item class decides: class 1 gives "M". Any other class
			// gives "S", and so does a movement with no item of matching Codigo, because the class
			// is then null. Without CodigoObra, RetOrgaoPublico "Y" gives "T" and anything else
			// gives "N".
			if (mov.CodigoObra != null)
			{
				if (itemObra == 1)
				{
					return "M";
				}
				else
				{
					return "S";
				}
			}
			else
			{
				if (itemTerceiro == "Y")
				{
					return "T";
				}
				else
				{
					return "N";
				}
			}
		}

		public string TipoDocumentoDesPortoAlegre(string model)
		{
			// A null or unlisted model keeps "99". For example, "3B" returns "2" and "1A" returns
			// "4".
			var retorno = "99";

			if (model == "99")
			{
				retorno = "1"; //Nota Fiscal Eletrônica (NS)
			}
			if (model == "03")
			{
				retorno = "1"; //Nota Fiscal de Serviços (NS)
			}
			if (model == "3A")
			{
				retorno = "1"; //Nota Fiscal de Serviços Avulsa (NSA)
			}
			if (model == "3B")
			{
				retorno = "2"; //Recibo Provisório de Serviço (RPS)
			}
			if (model == "1A")
			{
				retorno = "4"; //Cupom Fiscal (CF)
			}

			return retorno;
		}

		public string TipoDeEscrituracaoDesPortoAlegre(string tipoRegime)
		{
			// Null, empty and unlisted regimes all return "1". For example, "2" returns "14" and
			// "9" returns "16".
			if (string.IsNullOrEmpty(tipoRegime))
			{
				return "1";
			}

			if (tipoRegime == "1")
			{
				return "1";
			}
			if (tipoRegime == "2")
			{
				return "14";
			}
			if (tipoRegime == "3")
			{
				return "7";
			}
			if (tipoRegime == "6")
			{
				return "11";
			}
			if (tipoRegime == "7")
			{
				return "2";
			}
			if (tipoRegime == "8")
			{
				return "3";
			}
			if (tipoRegime == "9")
			{
				return "16";
			}

			return "1";
		}

		public string TipoServicoDesPortoAlegre(string model)
		{
			var retorno = "1";
			return retorno;
		}
	}
}
