/*
 * Reads and writes fiscal coupon equipment through the DBTaxOne ECF table adapter, translating
 * each table row to and from the domain Ecf. ObterPorXml asks the table for rows matching the
 * entity and serial number, then keeps only those whose ModeloDocumentos text equals the model
 * number's text, and copies nine fields across. Salvar copies the same fields the other way,
 * turning unset nullable distribution flags into false, saves the row and hands the new ID back
 * through the ref parameter.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI;
using GaldeZa.DI.ImpressoraFiscal;
using GaldeZa.Dominio.ECFs;

namespace GaldeZa.Infra.ECFs
{
    using Ecf = GaldeZa.Dominio.ECFs.Ecf;

    /// <summary>Os equipamentos emissores de cupom (tabela ECF) lidos e gravados como <see cref="Ecf"/>.</summary>
    public class TodasAsEcf : ITodasAsEcf, IServicoDeEcf
    {
        public List<Ecf> ObterPorXml(int entidadeId, string numeroDeSerie, int modelo)
        {
            // The model filter runs in memory after the query and compares strings, so modelo 65
            // matches only the stored text "65", not a padded "065".
            return DBTaxOne.GetAll<ECF>(new KeyValuePair<string, object>(ECF.FieldsName.Entidade, entidadeId), new KeyValuePair<string, object>(ECF.FieldsName.NSerie, numeroDeSerie))
                .Where(e => e.ModeloDocumentos == modelo.ToString())
                .Select(e => new Ecf
                {
                    ID = e.ID, Entidade = e.Entidade, NSerie = e.NSerie, ModeloDocumentos = e.ModeloDocumentos, UF = e.UF, ContaContabil = e.ContaContabil,
                    DistribuirDesconto = e.DistribuirDesconto, DistribuirAcrescimo = e.DistribuirAcrescimo, ItemPorCatalogoDoParceiro = e.ItemPorCatalogoDoParceiro
                })
                .ToList();
        }

        /// <summary>Grava o equipamento novo e devolve nele o ID que a tabela lhe deu.</summary>
        public void Salvar(ref Ecf ecf)
        {
            var tabela = DBTaxOne.CreateObject<ECF>();
            tabela.Entidade = ecf.Entidade;
            tabela.NSerie = ecf.NSerie;
            tabela.ModeloDocumentos = ecf.ModeloDocumentos;
            tabela.UF = ecf.UF;
            tabela.ContaContabil = ecf.ContaContabil;
            // An unset (null) flag is written as false, since the table row gets a plain value
            // here.
            tabela.DistribuirDesconto = ecf.DistribuirDesconto ?? false;
            tabela.DistribuirAcrescimo = ecf.DistribuirAcrescimo ?? false;
            tabela.ItemPorCatalogoDoParceiro = ecf.ItemPorCatalogoDoParceiro ?? false;
            DBTaxOne.Save(tabela);
            // Read only after Save, because the table assigns the ID during the save; the caller's
            // Ecf receives it through the ref parameter.
            ecf.ID = tabela.ID;
        }
    }
}
