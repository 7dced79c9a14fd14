/*
 * Lists the reasons for non-exigibility: none, judicial decision or administrative procedure. It
 * is a lookup domain whose entries are rebuilt each time values are about to load.
 */
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.DES_IF
{
    public class DesIfMotivoNaoExibilidade : TableAdapterDomain<DesIfMotivoNaoExibilidadeEnum>
    {
        public struct Definition
        {
            public static readonly string TableName = "DesIfMotivoNaoExibilidadeEnum";
        }

        public DesIfMotivoNaoExibilidade()
            : base(DesIfMotivoNaoExibilidade.Definition.TableName)
        {
            // Without this subscription InicialValues would never be filled for this domain.
            this.OnBeforeLoadValues += DesIfDesIfMotivoNaoExibilidade_OnBeforeLoadValues;
        }

        private void DesIfDesIfMotivoNaoExibilidade_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // Nenhum is an ordinary entry, so the case with no suspension has its own ID and
            // description alongside the two suspension reasons.
            this.InicialValues = new List<TableAdapter>
            {
                new DesIfMotivoNaoExibilidade { ID = DesIfMotivoNaoExibilidadeEnum.Nenhum, Description = "Nenhum"},
                new DesIfMotivoNaoExibilidade { ID = DesIfMotivoNaoExibilidadeEnum.Judicial, Description = "Exibilidade suspensa por decisão Judicial" },
                new DesIfMotivoNaoExibilidade { ID = DesIfMotivoNaoExibilidadeEnum.Administrativo, Description = "Exibilidade suspensa por procedimento administrativo" }
            };
        }
    }
}
