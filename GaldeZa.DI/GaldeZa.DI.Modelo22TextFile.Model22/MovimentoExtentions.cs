/*
 * Groups Movimento sequences by anonymous-type keys. One key combines participant registration
 * data with document identity, and the other combines document identity with line detail.
 * Anonymous types compare by the value of every member, so two movimentos share a group only when
 * all listed members are equal.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using TaxOne.Tipos;

namespace GaldeZa.DI.Modelo22TextFile.Model22
{
    public static class MovimentoExtentions
    {
        public static IEnumerable<IGrouping<object, Movimento>> GetMovimentoAgrupadoDadosCadastrais(this IEnumerable<Movimento> movimentos)
        {
            // The key combines the participant's Cnpj, Ie, name, address and Codigo with the
            // state, DocLanc, model, series, serial and Situacao. ToList runs the grouping at call
            // time, so a movimento with a null Participante throws here rather than on a later
            // enumeration.
            return movimentos.GroupBy(m =>
                                            new
                                            {
                                                m.Participante.Cnpj,
                                                m.Participante.Ie,
                                                m.Participante.Nome,
                                                m.Participante.Endereco,
                                                m.Participante.Numero,
                                                m.Participante.Bairro,
                                                m.Participante.CodigoMunicipio,
                                                Uf = m.Estado,
                                                DataEmissao = m.DocLanc,
                                                m.Participante.Codigo,
                                                Modelo = m.Model,
                                                Serie = m.SeriesStr,
                                                NumeroDocumento = m.Serial,
                                                Situacao = m.Situacao
                                            }).ToList();
        }

        public static IEnumerable<IGrouping<object, Movimento>> GetMovimentoAgrupadoItem(this IEnumerable<Movimento> movimentos)
        {
            // This key adds Cfop, Item and UnitMsr to the document fields and drops most
            // participant data. Lines of one document that agree on every other member but carry
            // two CFOPs fall into two groups. The key is typed as object, so its members cannot be
            // read by name through the static type.
            return movimentos.GroupBy(m =>
                                            new
                                            {
                                                m.Participante.Cnpj,
                                                Uf = m.Estado,
                                                DataEmissao = m.DocLanc,
                                                m.Participante.Codigo,
                                                Modelo = m.Model,
                                                Serie = m.SeriesStr,
                                                NumeroDocumento = m.Serial,
                                                Situacao = m.Situacao,
                                                CFOP = m.Cfop,
                                                Produto = m.Item,
                                                UnidadeMedida = m.UnitMsr
                                            }).ToList();
        }
    }
}
