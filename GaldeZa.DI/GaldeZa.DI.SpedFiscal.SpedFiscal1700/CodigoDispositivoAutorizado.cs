/*
 * A domain table of authorized device codes, keyed by CodigoDispositivoAutorizadoEnum, whose six
 * entries are supplied in code. Just before the base class loads its values, a handler replaces
 * InicialValues with one instance per listed enum member, together with its description.
 */
using Obberel.DI;
using System.Collections.Generic;
using GaldeZa.Tipos;

namespace GaldeZa.DI.SpedFiscal.SpedFiscal1700
{
    public class CodigoDispositivoAutorizado : TableAdapterDomain<CodigoDispositivoAutorizadoEnum>
    {
        public CodigoDispositivoAutorizado() : base(Definition.TableName)
        {
            // Subscribed in the constructor so every instance supplies its seed list before values
            // are loaded.
            OnBeforeLoadValues += CodigoDispositivoAutorizado_OnBeforeLoadValues;
        }

        private void CodigoDispositivoAutorizado_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // A new list is built on each event, pairing one enum member with its display text. A
            // new enum member gets no entry in InicialValues unless one is added here.
            InicialValues = new List<TableAdapter>
            {
                new CodigoDispositivoAutorizado
                {
                    ID = CodigoDispositivoAutorizadoEnum.FormularioDeSeguranca,
                    Description = "Formulário de Segurança – impressor autônomo"
                },
                new CodigoDispositivoAutorizado
                {
                    ID = CodigoDispositivoAutorizadoEnum.FSDA,
                    Description = "FS-DA – Formulário de Segurança para Impressão de DANFE"
                },
                new CodigoDispositivoAutorizado
                {
                    ID = CodigoDispositivoAutorizadoEnum.FormaularioDeSegurancaNfe,
                    Description = "Formulário de segurança - NF-e"
                },
                new CodigoDispositivoAutorizado
                {
                    ID = CodigoDispositivoAutorizadoEnum.FormularioContinuo,
                    Description = "Formulário Contínuo"
                },
                new CodigoDispositivoAutorizado
                {
                    ID = CodigoDispositivoAutorizadoEnum.Blocos,
                    Description = "Blocos"
                },
                new CodigoDispositivoAutorizado
                {
                    ID = CodigoDispositivoAutorizadoEnum.JogosSoltos,
                    Description = "Jogos Soltos"
                }
            };
        }

        /// <summary>
        /// Table name given to the domain base constructor.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "CodigoDispositivoAutorizado";
        }
    }
}
