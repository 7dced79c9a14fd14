/*
 * Holds an in-memory table of Brazilian states, plus one entry for abroad, and looks entries up by
 * their two-letter abbreviation. The constructor fills the table once per instance through
 * AdicionarEstados. GetBySigla searches the table and, when nothing matches, returns a fresh
 * placeholder with code 0 instead of null, so callers need no null check but must test the code to
 * tell a miss from a hit. Nothing is static, so each new repository builds its own copy of the
 * table.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.Dominio.Importacao;

namespace GaldeZa.DI.GIA.GiaSP
{
    /// <summary>
    /// Lookup by abbreviation only; there is no add or remove method, so the set of entries is
    /// fixed by AdicionarEstados.
    /// </summary>
    public class EstadoGiaRepositorio
    {
        /// <summary>
        /// Assigned only in AdicionarEstados. The entries are mutable objects and GetBySigla
        /// returns them by reference, so a caller that changes a returned entry changes what later
        /// lookups on this instance see.
        /// </summary>
        private List<EstadoGia> _estadoGia;

        /// <summary>
        /// Each construction allocates the full table of 28 objects, so repeated lookups cost less
        /// on one kept instance than on new instances.
        /// </summary>
        public EstadoGiaRepositorio()
        {
            // Must run before any lookup, because GetBySigla does not check for a null table.
            AdicionarEstados();
        }

        /// <summary>
        /// Replaces _estadoGia with a new list rather than adding to it, so calling it again would
        /// reset any entries changed through returned references.
        /// </summary>
        private void AdicionarEstados()
        {
            // Holds 28 entries. Codigo is neither the list position nor contiguous: 9 and 11 are
            // absent, 90 is used for EX, MS carries 28 while sitting between MT (13) and MG (14),
            // and RJ (22) comes before RN (20). Anything that needs a code must read Codigo and
            // must not derive it from the index or from alphabetical order.
            _estadoGia = new List<EstadoGia>
                                {
                                    new EstadoGia
                                        {
                                            // Exactly five entries set ZfmAlc to true: AC, AP, AM,
                                            // RO and RR. Every other entry, EX included, sets it
                                            // to false.
                                            Codigo = 1,
                                            Sigla = "AC",
                                            Estado = "ACRE",
                                            ZfmAlc = true
                                        },
                                    new EstadoGia
                                        {
                                            Codigo = 2,
                                            Sigla = "AL",
                                            Estado = "ALAGOAS",
                                            ZfmAlc = false
                                        },
                                    new EstadoGia
                                        {
                                            Codigo = 3,
                                            Sigla = "AP",
                                            Estado = "AMAPÁ",
                                            ZfmAlc = true
                                        },
                                    new EstadoGia
                                        {
                                            Codigo = 4,
                                            Sigla = "AM",
                                            Estado = "AMAZONAS",
                                            ZfmAlc = true
                                        },
                                    new EstadoGia
                                        {
                                            Codigo = 5,
                                            Sigla = "BA",
                                            Estado = "BAHIA",
                                            ZfmAlc = false
                                        },
                                    new EstadoGia
                                        {
                                            Codigo = 6,
                                            Sigla = "CE",
                                            Estado = "CEARÁ",
                                            ZfmAlc = false
                                        },
                                    new EstadoGia
                                        {
                                            Codigo = 7,
                                            Sigla = "DF",
                                            Estado = "DISTRITO FEDERAL",
                                            ZfmAlc = false
                                        },
                                    new EstadoGia
                                        {
                                            Codigo = 8,
                                            Sigla = "ES",
                                            Estado = "ESPÍRITO SANTO",
                                            ZfmAlc = false
                                        },
                                    new EstadoGia
                                        {
                                            Codigo = 10,
                                            Sigla = "GO",
                                            Estado = "GOIÁS",
                                            ZfmAlc = false
                                        },
                                    new EstadoGia
                                        {
                                            Codigo = 12,
                                            Sigla = "MA",
                                            Estado = "MARANHÃO",
                                            ZfmAlc = false
                                        },
                                    new EstadoGia
                                        {
                                            Codigo = 13,
                                            Sigla = "MT",
                                            Estado = "MATO GROSSO",
                                            ZfmAlc = false
                                        },
                                    new EstadoGia
                                        {
                                            Codigo = 28,
                                            Sigla = "MS",
                                            Estado = "MATO GROSSO DO SUL",
                                            ZfmAlc = false
                                        },
                                    new EstadoGia
                                        {
                                            Codigo = 14,
                                            Sigla = "MG",
                                            Estado = "MINAS GERAIS",
                                            ZfmAlc = false
                                        },
                                    new EstadoGia
                                        {
                                            Codigo = 15,
                                            Sigla = "PA",
                                            Estado = "PARÁ",
                                            ZfmAlc = false
                                        },
                                    new EstadoGia
                                        {
                                            Codigo = 16,
                                            Sigla = "PB",
                                            Estado = "PARAÍBA",
                                            ZfmAlc = false
                                        },
                                    new EstadoGia
                                        {
                                            Codigo = 17,
                                            Sigla = "PR",
                                            Estado = "PARANÁ",
                                            ZfmAlc = false
                                        },
                                    new EstadoGia
                                        {
                                            Codigo = 18,
                                            Sigla = "PE",
                                            Estado = "PERNAMBUCO",
                                            ZfmAlc = false
                                        },
                                    new EstadoGia
                                        {
                                            Codigo = 19,
                                            Sigla = "PI",
                                            Estado = "PIAUÍ",
                                            ZfmAlc = false
                                        },
                                    new EstadoGia
                                        {
                                            Codigo = 22,
                                            Sigla = "RJ",
                                            Estado = "RIO DE JANEIRO",
                                            ZfmAlc = false
                                        },
                                    new EstadoGia
                                        {
                                            Codigo = 20,
                                            Sigla = "RN",
                                            Estado = "RIO GRANDE DO NORTE",
                                            ZfmAlc = false
                                        },
                                    new EstadoGia
                                        {
                                            Codigo = 21,
                                            Sigla = "RS",
                                            Estado = "RIO GRANDE DO SUL",
                                            ZfmAlc = false
                                        },
                                    new EstadoGia
                                        {
                                            Codigo = 23,
                                            Sigla = "RO",
                                            Estado = "RONDÔNIA",
                                            ZfmAlc = true
                                        },
                                    new EstadoGia
                                        {
                                            Codigo = 24,
                                            Sigla = "RR",
                                            Estado = "RORAIMA",
                                            ZfmAlc = true
                                        },
                                    new EstadoGia
                                        {
                                            Codigo = 25,
                                            Sigla = "SC",
                                            Estado = "SANTA CATARINA",
                                            ZfmAlc = false
                                        },
                                    new EstadoGia
                                        {
                                            Codigo = 26,
                                            Sigla = "SP",
                                            Estado = "SÃO PAULO",
                                            ZfmAlc = false
                                        },
                                    new EstadoGia
                                        {
                                            Codigo = 27,
                                            Sigla = "SE",
                                            Estado = "SERGIPE",
                                            ZfmAlc = false
                                        },
                                    new EstadoGia
                                        {
                                            Codigo = 29,
                                            Sigla = "TO",
                                            Estado = "TOCANTINS",
                                            ZfmAlc = false
                                        },
                                    new EstadoGia
                                        {
                                            Codigo = 90,
                                            Sigla = "EX",
                                            Estado = "EXTERIOR",
                                            ZfmAlc = false
                                        }
                                };
        }

        /// <summary>
        /// Returns the first entry whose Sigla equals the argument exactly; string equality here is
        /// ordinal and case-sensitive, so "sp", or "SP" with a leading space, falls through to the
        /// placeholder.
        /// </summary>
        public EstadoGia GetBySigla(string sigla)
        {
            // Siglas are unique today; if a duplicate were added, the earlier entry in the list
            // would win. A null argument matches no entry, since every stored Sigla is set.
            var estado = _estadoGia.FirstOrDefault(c => c.Sigla == sigla);
            // Every miss ends up here, including null, empty and wrongly cased input.
            if (estado == null)
            {
                // A new object is created for each miss, so changes to it never reach the table;
                // its Sigla stays null and its ZfmAlc stays false.
                estado = new EstadoGia();
                // No stored entry uses 0, so Codigo == 0 is how a caller detects a miss.
                estado.Codigo = 0;
                // Estado gets an empty string rather than staying null, so callers that call
                // string methods on the name don't hit a null reference on a miss.
                estado.Estado = "";
            }
            // Never null: the result is either a stored entry, shared with the table, or the fresh
            // placeholder.
            return estado;
        }
    }
}
