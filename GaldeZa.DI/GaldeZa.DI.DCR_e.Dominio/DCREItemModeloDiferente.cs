/*
 * Maps one row of the DCREItemModeloDiferente table to typed properties. Each property reads or
 * writes a private TableAdapterField built from a FieldsName column and a FieldsDescription label.
 * Unlike DCREItemFilho, it holds no child lists and attaches no after-save or after-remove
 * handlers, so this class adds nothing to a save or remove beyond its own fields.
 */
using Obberel.DI;
using System;
using System.Data;
using GaldeZa.DI.EcfIntegrado.Dominio;
using TaxOne.Scf.Dominio;
using GaldeZa.Dominio;
using TaxOne.Popup.Dominio;
using GaldeZa.Dominio.Security;
using NFe.Dominio;

namespace GaldeZa.DI.DCR_e.Dominio
{
public class DCREItemModeloDiferente : TableAdapter
    {

        #region Instanciamentos
       
/// <summary>
/// This is the key field. Its property is named Id, while the field and column constant keep ID.
/// </summary>
private TableAdapterField _ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, DbType.Int32, 11, 0, true, true); 
/// <summary>
/// This class never assigns the parent key, so it holds only what the caller sets.
/// </summary>
private TableAdapterField _DCREItemPaiID = new TableAdapterField(FieldsName.DCREItemPaiID, FieldsDescription.DCREItemPaiID, DbType.Int32); 
/// <summary>
/// CodigoItem is an Int32 column here, whereas DCREItemFilho keeps its CodigoItem as text, so this
/// property cannot hold letters or leading zeros.
/// </summary>
private TableAdapterField _CodigoItem = new TableAdapterField(FieldsName.CodigoItem, FieldsDescription.CodigoItem, DbType.Int32);
private TableAdapterField _DescricaoItem = new TableAdapterField(FieldsName.DescricaoItem, FieldsDescription.DescricaoItem, 80);
/// <summary>
/// A decimal field built with no extra numbers after DbType.Decimal.
/// </summary>
private TableAdapterField _PrecoVenda = new TableAdapterField(FieldsName.PrecoVenda, FieldsDescription.PrecoVenda, DbType.Decimal);
/// <summary>
/// The internal code is text, unlike the numeric CodigoItem above.
/// </summary>
private TableAdapterField _CodInterno = new TableAdapterField(FieldsName.CodInterno, FieldsDescription.CodInterno, 15);

       #endregion Instanciamentos

        #region Definition / Fields

        public struct Definition
        {
            public static readonly string TableName = "DCREItemModeloDiferente";

        }

        public struct FieldsName
        {
     
            public static readonly string ID = "ID";
            public static readonly string DCREItemPaiID = "DCREItemPaiID";
            public static readonly string CodigoItem = "CodigoItem";
            public static readonly string DescricaoItem = "DescricaoItem";
            public static readonly string PrecoVenda = "PrecoVenda"; 
            public static readonly string CodInterno = "CodInterno"; 
        
        }

        public struct FieldsDescription
        {
            public static readonly string ID = "ID";
            public static readonly string DCREItemPaiID = "Nº Item Pai";
            public static readonly string CodigoItem = " Número Identificador do Modelo";
            public static readonly string DescricaoItem = "Descrição do Item";
            public static readonly string PrecoVenda = "Preço Venda"; 
            public static readonly string CodInterno = "Cód. Interno"; 

        }
        #endregion

        #region Propriedades
        public int Id
        {
            get
            {
                return this._ID.GetInt32();
            }
            set
            {
                this._ID.Value = value;
            }
        }

        public int DCREItemPaiID
        {
            get
            {
                return this._DCREItemPaiID.GetInt32();
            }
            set
            {
                this._DCREItemPaiID.Value = value;
            }
        }

        public int CodigoItem
        {
            get
            {
                return this._CodigoItem.GetInt32();
            }
            set
            {
                this._CodigoItem.Value = value;
            }
        }

        public string DescricaoItem
        {
            get
            {
                return this._DescricaoItem.GetString();
            }
            set
            {
                this._DescricaoItem.Value = value;
            }
        }

        public decimal PrecoVenda
        {
            get
            {
                return this._PrecoVenda.GetDecimal();
            }
            set
            {
                this._PrecoVenda.Value = value;
            }
        }

        public string CodInterno
        {
            get
            {
                return this._CodInterno.GetString();
            }
            set
            {
                this._CodInterno.Value = value;
            }
        }

        #endregion

        #region construtores

        /// <summary>
        /// Only passes the table name to the base; no lists or event handlers are set up.
        /// </summary>
        public DCREItemModeloDiferente() : base( Definition.TableName, false )
        {
           
        }

        /// <summary>
        /// Chains to the parameterless constructor, so the base is tied to the table before CopyBy
        /// copies from dcreItemModeloDiferente.
        /// </summary>
        public DCREItemModeloDiferente( DCREItemModeloDiferente dcreItemModeloDiferente ) : this()
        {

            this.CopyBy<DCREItemModeloDiferente>( dcreItemModeloDiferente );

        }

        #endregion construtores
    }
}
