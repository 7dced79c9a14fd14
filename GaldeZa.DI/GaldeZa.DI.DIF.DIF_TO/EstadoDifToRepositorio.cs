/*
 * Keeps a fixed in-memory table of state entries and answers lookups by abbreviation. The
 * constructor fills the table through AdicionarEstados, so GetBySigla always reads a populated
 * list. An abbreviation that matches nothing yields a new placeholder entry instead of null, so
 * callers can read Codigo and Estado without a null check.
 */
using System.Collections.Generic;
using System.Linq;

namespace GaldeZa.DI.DIF.DIF_TO
{
    public class EstadoDifToRepositorio
    {
        /// <summary>
        /// Set only by AdicionarEstados and never changed afterwards; each repository instance
        /// builds its own copy of the table.
        /// </summary>
        private List<EstadoDifTo> _estadoDifTo;
        public EstadoDifToRepositorio()
        {
            AdicionarEstados();
        }

        private void AdicionarEstados()
        {
            // Codigo values do not follow abbreviation order (MS is 28 while MT is 13, and 09 and
            // 11 are absent). ZfmAlc is set true only on AC, AP, AM, RO and RR; every other entry
            // keeps the default false.
            _estadoDifTo = new List<EstadoDifTo>()
            {
                new EstadoDifTo() { Codigo = "01", Sigla = "AC", Estado = "ACRE", ZfmAlc = true },
                new EstadoDifTo() { Codigo = "02", Sigla = "AL", Estado = "ALAGOAS", },
                new EstadoDifTo() { Codigo = "03", Sigla = "AP", Estado = "AMAPÁ", ZfmAlc = true  },
                new EstadoDifTo() { Codigo = "04", Sigla = "AM", Estado = "AMAZONAS", ZfmAlc = true  },
                new EstadoDifTo() { Codigo = "05", Sigla = "BA", Estado = "BAHIA", },
                new EstadoDifTo() { Codigo = "06", Sigla = "CE", Estado = "CEARÁ", },
                new EstadoDifTo() { Codigo = "07", Sigla = "DF", Estado = "DISTRITO FEDERAL", },
                new EstadoDifTo() { Codigo = "08", Sigla = "ES", Estado = "ESPÍRITO SANTO", },
                new EstadoDifTo() { Codigo = "10", Sigla = "GO", Estado = "GOIÁS", },
                new EstadoDifTo() { Codigo = "12", Sigla = "MA", Estado = "MARANHÃO", },
                new EstadoDifTo() { Codigo = "13", Sigla = "MT", Estado = "MATO GROSSO", },
                new EstadoDifTo() { Codigo = "28", Sigla = "MS", Estado = "MATO GROSSO DO SUL", },
                new EstadoDifTo() { Codigo = "14", Sigla = "MG", Estado = "MINAS GERAIS", },
                new EstadoDifTo() { Codigo = "15", Sigla = "PA", Estado = "PARÁ", },
                new EstadoDifTo() { Codigo = "16", Sigla = "PB", Estado = "PARAÍBA", },
                new EstadoDifTo() { Codigo = "17", Sigla = "PR", Estado = "PARANÁ", },
                new EstadoDifTo() { Codigo = "18", Sigla = "PE", Estado = "PERNAMBUCO", },
                new EstadoDifTo() { Codigo = "19", Sigla = "PI", Estado = "PIAUÍ", },
                new EstadoDifTo() { Codigo = "22", Sigla = "RJ", Estado = "RIO DE JANEIRO", },
                new EstadoDifTo() { Codigo = "20", Sigla = "RN", Estado = "RIO GRANDE DO NORTE", },
                new EstadoDifTo() { Codigo = "21", Sigla = "RS", Estado = "RIO GRANDE DO SUL", },
                new EstadoDifTo() { Codigo = "23", Sigla = "RO", Estado = "RONDÔNIA", ZfmAlc = true  },
                new EstadoDifTo() { Codigo = "24", Sigla = "RR", Estado = "RORAIMA", ZfmAlc = true  },
                new EstadoDifTo() { Codigo = "25", Sigla = "SC", Estado = "SANTA CATARINA", },
                new EstadoDifTo() { Codigo = "26", Sigla = "SP", Estado = "SÃO PAULO", },
                new EstadoDifTo() { Codigo = "27", Sigla = "SE", Estado = "SERGIPE", },
                new EstadoDifTo() { Codigo = "29", Sigla = "TO", Estado = "TOCANTINS", },
                new EstadoDifTo() { Codigo = "90", Sigla = "EX", Estado = "EXTERIOR", },
            };
        }


        public EstadoDifTo GetBySigla(string sigla)
        {
            // Exact, case-sensitive match on Sigla, so "to" or " TO" finds nothing; the first
            // match wins, and the table holds no duplicate abbreviations.
            EstadoDifTo estado = _estadoDifTo.FirstOrDefault(c => c.Sigla == sigla);

            // Fallback for an unmatched or null sigla, e.g. GetBySigla("XX"): Codigo "00" and an
            // empty Estado, while Sigla stays null and ZfmAlc stays false.
            if (estado == null)
            {
                estado = new EstadoDifTo();
                estado.Codigo = "00";
                estado.Estado = "";
            }

            return estado;
        }
    }
}
