/*
 * Lists every StatusApuracaoPisCofinsEnum member as a plain Id/Descricao object.
 */
using System;
using System.Collections.Generic;

namespace GaldeZa.DI.PisCofins.Settings
{
    /// <summary>
    /// Classe referente ao status da apuração do pis e cofins, para ser usada no datagridview
    /// </summary>
    public class StatusApuracaoPisCofins
    {
        public int Id { get; set; }
        public string Descricao { get; set; }


        /// <summary>
        /// An instance method that ignores its own Id and Descricao. Enum.GetValues returns members
        /// sorted by value, so the list follows that order. Descricao is the member name from
        /// ToString, not a translated label.
        /// </summary>
        public List<StatusApuracaoPisCofins> ObterSatusApuracao()
        {
            List<StatusApuracaoPisCofins> listaStatus = new List<StatusApuracaoPisCofins>();
            foreach (StatusApuracaoPisCofinsEnum statusApuracaoPisCofins in Enum.GetValues(typeof(StatusApuracaoPisCofinsEnum)))
            {
                StatusApuracaoPisCofins status = new StatusApuracaoPisCofins
                {
                    Id = (int)statusApuracaoPisCofins,
                    Descricao = statusApuracaoPisCofins.ToString(),

                };
                listaStatus.Add(status);
            }
            return listaStatus;
        }
    }
}
