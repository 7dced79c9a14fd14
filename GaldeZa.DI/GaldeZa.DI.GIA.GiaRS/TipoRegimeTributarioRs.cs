/*
 * Lists the RS tax regime types as an enum and backs them with a domain table over
 * TipoRegimeTributarioRS. When OnBeforeLoadValues fires, the table is filled with one initial row
 * for each enum member.
 */
using Obberel.DI;
using System.Collections.Generic;
using GaldeZa.DI.GIA.GiaRS;

namespace GaldeZa.DI.GIA.GiaRS
{
    public enum TipoRegimeTributarioEnumRs
    {
        Outros = 0,
        MicroempresaseEmpresasdePequenoPorte = 1
    }

    public class TipoRegimeTributarioRs : TableAdapterDomain<TipoRegimeTributarioEnumRs>
    {
        public struct Definition
        {
            public static readonly string TableName = "TipoRegimeTributarioRS";
        }
        public TipoRegimeTributarioRs() : base(Definition.TableName)
        {
            OnBeforeLoadValues += TipoRegimeTributarioRS_OnBeforeLoadValues;
        }

        /// <summary>
        /// Each firing replaces InicialValues with a new two-row list. The second row's description
        /// repeats the enum member name exactly as written.
        /// </summary>
        private void TipoRegimeTributarioRS_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            InicialValues = new List<TableAdapter>(){
                new TipoRegimeTributarioRs() { ID = TipoRegimeTributarioEnumRs.Outros , Description = "Outros" },
                new TipoRegimeTributarioRs() { ID = TipoRegimeTributarioEnumRs.MicroempresaseEmpresasdePequenoPorte, Description = "MicroempresaseEmpresasdePequenoPorte"  }
            };
        }
    }
}
