/*
 * Maps one row of the DesSantanaRegistroTomadorNf table and owns two in-memory lists of child
 * rows, item lines and tomador rows, that follow the parent's persistence. The parameterless
 * constructor hooks handlers onto the base's after-add, after-update and after-remove events.
 * After a save, each child gets the parent Id as its NotaId and both lists are written with
 * SaveLines. After a remove, each child is removed. PreencherLinhas reloads both lists from the
 * database through that NotaId link, and SetDataBaseMode sets the parent and every listed child to
 * ecsNoData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace GaldeZa.DI.DES.DES_Santana_SP.Dominio.Tomador
{
    /// <summary>
    /// Apart from the fields, the two public lists are the only state. The handlers act only on
    /// what the lists hold when an event fires, so children that were never loaded or added are
    /// neither saved nor removed by them.
    /// </summary>
    public class DesSantanaRegistroTomadorNf : Obberel.DI.TableAdapter

    {

        #region ATRIBUTOS

        /// <summary>
        /// Item lines linked to this row by NotaId. PreencherLinhas replaces the list as a whole,
        /// so entries added before that call and not yet saved are dropped from it.
        /// </summary>
        public List<DesSantanaRegistroTomadorItemNf> NotasDeServicoTomadorItemNf = new List<DesSantanaRegistroTomadorItemNf>();
        /// <summary>
        /// Tomador rows linked the same way; DesSantanaRegistroTomador stores its NotaId in a
        /// column named EscrituracaoId.
        /// </summary>
        public List<DesSantanaRegistroTomador> TomadoresServico = new List<DesSantanaRegistroTomador>();
        public struct Definition
        {
            public static readonly string TableName = "DesSantanaRegistroTomadorNf";
        }
        public struct FieldsName
        {
            /// <summary>
            /// The key column here is named ID, while DesSantanaRegistroTomador names its key
            /// column Id.
            /// </summary>
            public static readonly string Id = "ID";
            public static readonly string EscrituracaoId = "EscrituracaoId";
            public static readonly string TipoRegistro = "TipoRegistro";
            public static readonly string Referencia = "Referencia";
            public static readonly string DataEmissao = "DataEmissao";
            public static readonly string LocalPrestacao = "LocalPrestacao";
            public static readonly string ValorTotalServicos = "ValorTotalServicos";
            public static readonly string CodServico = "CodServico";
            public static readonly string AliquotaIssSimples = "AliquotaIssSimples";
            public static readonly string ValorIssRetido = "ValorIssRetido";
            public static readonly string ValorIRRFRetido = "ValorIRRFRetido";
            public static readonly string ValorPisRetido = "ValorPisRetido";
            public static readonly string ValorConfinsRetido = "ValorConfinsRetido";
            public static readonly string ValorCsllRetido = "ValorCsllRetido";
            public static readonly string ValorInssRetido = "ValorInssRetido";
            public static readonly string CnpjTomador = "CnpjTomador";
            public static readonly string DataVencimentoFatura = "DataVencimentoFatura";
            public static readonly string InstrucoesPagamento = "InstrucoesPagamento";
            public static readonly string ValorDeducaoBase = "ValorDeducaoBase";
            public static readonly string CodigoDeVencimento = "CodigoDeVencimento";
            public static readonly string Cfop = "Cfop";
            public static readonly string CardCodeTomador = "CardCodeTomador";
            public static readonly string DocEntry = "DocEntry";
            public static readonly string ObjType = "ObjType";



        }
        public struct FieldsDescription

        {
            public static readonly string Id = "Código";
            public static readonly string EscrituracaoId = "Id do Escrituracao";
            public static readonly string TipoRegistro = "Tipo Registro";
            public static readonly string Referencia = "Referência NF";
            public static readonly string DataEmissao = "Data Emissão";
            public static readonly string LocalPrestacao = "Local Prestacao Serviço";
            public static readonly string ValorTotalServicos = "Valor Total Servicos";
            public static readonly string CodServico = "CodServico";
            public static readonly string AliquotaIssSimples = "Aliquota Iss Simples";
            public static readonly string ValorIssRetido = "Valor ISS Retido";
            public static readonly string ValorIRRFRetido = "Valor IRRF Retido";
            public static readonly string ValorPisRetido = "Valor Pis Retido";
            public static readonly string ValorConfinsRetido = "Valor Confins Retido";
            public static readonly string ValorCsllRetido = "Valor Csll Retido";
            public static readonly string ValorInssRetido = "Valor INSS Retido";
            public static readonly string CnpjTomador = "Cnpj Tomador";
            public static readonly string DataVencimentoFatura = "Data Vencimento Fatura";
            public static readonly string InstrucoesPagamento = "Instruções Pagamento";
            public static readonly string ValorDeducaoBase = "Valor Dedução Base";
            public static readonly string CodigoDeVencimento = "Codigo De Vencimento";
            public static readonly string Cfop = "Cfop";
            public static readonly string CardCodeTomador = "Card Code Tomador";
            public static readonly string DocEntry = "Nº Documento";
            public static readonly string ObjType = "Tipo Documento";

        }
        /// <summary>
        /// Built with the same seven-argument form as the key of DesSantanaRegistroTomador. Its
        /// value is what the save handler copies into every child's NotaId and what PreencherLinhas
        /// searches by.
        /// </summary>
        private readonly Obberel.DI.TableAdapterField _Id =
           new Obberel.DI.TableAdapterField(FieldsName.Id, FieldsDescription.Id, System.Data.DbType.Int32, 11, 0, true, true);
        private readonly Obberel.DI.TableAdapterField _EscrituracaoId =
           new Obberel.DI.TableAdapterField(FieldsName.EscrituracaoId, FieldsDescription.EscrituracaoId, System.Data.DbType.Int32);
        private readonly Obberel.DI.TableAdapterField _TipoRegistro =
           new Obberel.DI.TableAdapterField(FieldsName.TipoRegistro, FieldsDescription.TipoRegistro, 255);
        /// <summary>
        /// Referencia is an Int32 column here but a 255-length text column in
        /// DesSantanaRegistroTomador. Moving the value between the two needs an explicit format or
        /// parse.
        /// </summary>
        private readonly Obberel.DI.TableAdapterField _Referencia =
           new Obberel.DI.TableAdapterField(FieldsName.Referencia, FieldsDescription.Referencia, System.Data.DbType.Int32);
        /// <summary>
        /// DataEmissao and DataVencimentoFatura are DateTime fields read through GetDateTime.
        /// </summary>
        private readonly Obberel.DI.TableAdapterField _DataEmissao =
           new Obberel.DI.TableAdapterField(FieldsName.DataEmissao, FieldsDescription.DataEmissao, System.Data.DbType.DateTime);
        private readonly Obberel.DI.TableAdapterField _LocalPrestacao =
           new Obberel.DI.TableAdapterField(FieldsName.LocalPrestacao, FieldsDescription.LocalPrestacao, 255);
        /// <summary>
        /// Every Decimal column in this class passes 18 and 2 after the type, and its property
        /// reads it through GetDecimal.
        /// </summary>
        private readonly Obberel.DI.TableAdapterField _ValorTotalServicos =
           new Obberel.DI.TableAdapterField(FieldsName.ValorTotalServicos, FieldsDescription.ValorTotalServicos, System.Data.DbType.Decimal, 18, 2);
        private readonly Obberel.DI.TableAdapterField _CodServico =
           new Obberel.DI.TableAdapterField(FieldsName.CodServico, FieldsDescription.CodServico, 255);
        private readonly Obberel.DI.TableAdapterField _AliquotaIssSimples =
           new Obberel.DI.TableAdapterField(FieldsName.AliquotaIssSimples, FieldsDescription.AliquotaIssSimples, System.Data.DbType.Decimal, 18, 2);
        private readonly Obberel.DI.TableAdapterField _ValorIssRetido =
           new Obberel.DI.TableAdapterField(FieldsName.ValorIssRetido, FieldsDescription.ValorIssRetido, System.Data.DbType.Decimal, 18, 2);
        private readonly Obberel.DI.TableAdapterField _ValorIRRFRetido =
           new Obberel.DI.TableAdapterField(FieldsName.ValorIRRFRetido, FieldsDescription.ValorIRRFRetido, System.Data.DbType.Decimal, 18, 2);
        private readonly Obberel.DI.TableAdapterField _ValorPisRetido =
           new Obberel.DI.TableAdapterField(FieldsName.ValorPisRetido, FieldsDescription.ValorPisRetido, System.Data.DbType.Decimal, 18, 2);
        private readonly Obberel.DI.TableAdapterField _ValorConfinsRetido =
           new Obberel.DI.TableAdapterField(FieldsName.ValorConfinsRetido, FieldsDescription.ValorConfinsRetido, System.Data.DbType.Decimal, 18, 2);
        private readonly Obberel.DI.TableAdapterField _ValorCsllRetido =
           new Obberel.DI.TableAdapterField(FieldsName.ValorCsllRetido, FieldsDescription.ValorCsllRetido, System.Data.DbType.Decimal, 18, 2);
        private readonly Obberel.DI.TableAdapterField _ValorInssRetido =
           new Obberel.DI.TableAdapterField(FieldsName.ValorInssRetido, FieldsDescription.ValorInssRetido, System.Data.DbType.Decimal, 18, 2);
        private readonly Obberel.DI.TableAdapterField _CnpjTomador =
           new Obberel.DI.TableAdapterField(FieldsName.CnpjTomador, FieldsDescription.CnpjTomador, 255);
        private readonly Obberel.DI.TableAdapterField _DataVencimentoFatura =
           new Obberel.DI.TableAdapterField(FieldsName.DataVencimentoFatura, FieldsDescription.DataVencimentoFatura, System.Data.DbType.DateTime);
        private readonly Obberel.DI.TableAdapterField _InstrucoesPagamento =
           new Obberel.DI.TableAdapterField(FieldsName.InstrucoesPagamento, FieldsDescription.InstrucoesPagamento, 255);
        private readonly Obberel.DI.TableAdapterField _ValorDeducaoBase =
           new Obberel.DI.TableAdapterField(FieldsName.ValorDeducaoBase, FieldsDescription.ValorDeducaoBase, System.Data.DbType.Decimal, 18, 2);
        /// <summary>
        /// CodigoDeVencimento is stored as Int32, unlike the other code-like columns here
        /// (CodServico, Cfop, CardCodeTomador), which are 255-length text.
        /// </summary>
        private readonly Obberel.DI.TableAdapterField _CodigoDeVencimento =
           new Obberel.DI.TableAdapterField(FieldsName.CodigoDeVencimento, FieldsDescription.CodigoDeVencimento, System.Data.DbType.Int32);
        private readonly Obberel.DI.TableAdapterField _CardCodeTomador =
          new Obberel.DI.TableAdapterField(FieldsName.CardCodeTomador, FieldsDescription.CardCodeTomador, 255);
        private readonly Obberel.DI.TableAdapterField _Cfop =
           new Obberel.DI.TableAdapterField(FieldsName.Cfop, FieldsDescription.Cfop, 255);
        private readonly Obberel.DI.TableAdapterField _DocEntry =
          new Obberel.DI.TableAdapterField(FieldsName.DocEntry, FieldsDescription.DocEntry, System.Data.DbType.Int32);
        private readonly Obberel.DI.TableAdapterField _ObjType =
         new Obberel.DI.TableAdapterField(FieldsName.ObjType, FieldsDescription.ObjType, System.Data.DbType.Int32);

        #endregion
        #region GETTERS_SETTERS

        public int Id
        {
            get { return _Id.GetInt32(); }
            set { _Id.Value = value; }
        }
        public int EscrituracaoId
        {
            get { return _EscrituracaoId.GetInt32(); }
            set { _EscrituracaoId.Value = value; }
        }
        public string TipoRegistro
        {
            get { return _TipoRegistro.GetString(); }
            set { _TipoRegistro.Value = value; }
        }
        public int Referencia
        {
            get { return _Referencia.GetInt32(); }
            set { _Referencia.Value = value; }
        }
        public DateTime DataEmissao
        {
            get { return _DataEmissao.GetDateTime(); }
            set { _DataEmissao.Value = value; }
        }
        public string LocalPrestacao
        {
            get { return _LocalPrestacao.GetString(); }
            set { _LocalPrestacao.Value = value; }
        }
        public decimal ValorTotalServicos
        {
            get { return _ValorTotalServicos.GetDecimal(); }
            set { _ValorTotalServicos.Value = value; }
        }
        public string CodServico
        {
            get { return _CodServico.GetString(); }
            set { _CodServico.Value = value; }
        }
        public decimal AliquotaIssSimples
        {
            get { return _AliquotaIssSimples.GetDecimal(); }
            set { _AliquotaIssSimples.Value = value; }
        }
        public decimal ValorIssRetido
        {
            get { return _ValorIssRetido.GetDecimal(); }
            set { _ValorIssRetido.Value = value; }
        }
        public decimal ValorIRRFRetido
        {
            get { return _ValorIRRFRetido.GetDecimal(); }
            set { _ValorIRRFRetido.Value = value; }
        }
        public decimal ValorPisRetido
        {
            get { return _ValorPisRetido.GetDecimal(); }
            set { _ValorPisRetido.Value = value; }
        }
        public decimal ValorConfinsRetido
        {
            get { return _ValorConfinsRetido.GetDecimal(); }
            set { _ValorConfinsRetido.Value = value; }
        }
        public decimal ValorCsllRetido
        {
            get { return _ValorCsllRetido.GetDecimal(); }
            set { _ValorCsllRetido.Value = value; }
        }
        public decimal ValorInssRetido
        {
            get { return _ValorInssRetido.GetDecimal(); }
            set { _ValorInssRetido.Value = value; }
        }
        public string CnpjTomador
        {
            get { return _CnpjTomador.GetString(); }
            set { _CnpjTomador.Value = value; }
        }
        public DateTime DataVencimentoFatura
        {
            get { return _DataVencimentoFatura.GetDateTime(); }
            set { _DataVencimentoFatura.Value = value; }
        }
        public string InstrucoesPagamento
        {
            get { return _InstrucoesPagamento.GetString(); }
            set { _InstrucoesPagamento.Value = value; }
        }
        public decimal ValorDeducaoBase
        {
            get { return _ValorDeducaoBase.GetDecimal(); }
            set { _ValorDeducaoBase.Value = value; }
        }
        public int CodigoDeVencimento
        {
            get { return _CodigoDeVencimento.GetInt32(); }
            set { _CodigoDeVencimento.Value = value; }
        }
        public string Cfop
        {
            get { return _Cfop.GetString(); }
            set { _Cfop.Value = value; }
        }
        public string CardCodeTomador
        {
            get { return _CardCodeTomador.GetString(); }
            set { _CardCodeTomador.Value = value; }
        }
        public int DocEntry
        {
            get { return _DocEntry.GetInt32(); }
            set { _DocEntry.Value = value; }
        }
        public int ObjType
        {
            get { return _ObjType.GetInt32(); }
            set { _ObjType.Value = value; }
        }

        #endregion
        #region Métodos

        /// <summary>
        /// Only this constructor subscribes the cascade handlers. The save handler is attached to
        /// both OnAfterAdd and OnAfterUpdate, so the child lists are written again on every save of
        /// the parent, not only on the first insert.
        /// </summary>
        public DesSantanaRegistroTomadorNf() : base(Definition.TableName, false)
        {
            base.OnAfterAdd += DesSantanaSpItemTomador_Apuracao_OnAfterSave;
            base.OnAfterUpdate += DesSantanaSpItemTomador_Apuracao_OnAfterSave;
            base.OnAfterRemove += DesSantanaSpItemTomador_Apuracao_OnAfterRemove;
        }
        /// <summary>
        /// Takes the given instance's values through CopyBy after the base's parameterless
        /// constructor. It subscribes no handlers, so saving or removing an instance built this way
        /// does not touch its child lists in this code.
        /// </summary>
        public DesSantanaRegistroTomadorNf(DesSantanaRegistroTomadorNf RegistroNF) :
                   base()
        {
            this.CopyBy(RegistroNF);
        }



        /// <summary>
        /// Runs after the base removes this row and calls Remove on each child currently in the two
        /// lists. If the lists were never filled, call PreencherLinhas first; otherwise child rows
        /// stored in the database are not removed by this handler.
        /// </summary>
        private void DesSantanaSpItemTomador_Apuracao_OnAfterRemove(object sender, Obberel.DI.TableAdapterEventArgs e)
        {
            NotasDeServicoTomadorItemNf.ForEach(c =>
            {
                c.Remove();
            });
            TomadoresServico.ForEach(c =>
            {
                c.Remove();
            });
        }
        /// <summary>
        /// Runs after both add and update, and its order matters. NotaId is set on every child
        /// before SaveLines so each saved line carries the parent's Id. The children's StateRecord
        /// is reset only after both SaveLines calls have run.
        /// </summary>
        private void DesSantanaSpItemTomador_Apuracao_OnAfterSave(object sender, Obberel.DI.TableAdapterEventArgs e)
        {
            // Example: if the parent's Id is 42, every item line and tomador row gets NotaId 42
            // and is later found by PreencherLinhas when this row's Id is 42.
            NotasDeServicoTomadorItemNf.ForEach(c =>
            {
                c.NotaId = this.Id;
            });
            TomadoresServico.ForEach(c =>
            {
                c.NotaId = this.Id;
            });
            // Item lines are saved before tomador rows, and each SaveLines call receives the whole
            // list, including entries that did not change.
            this.SaveLines<DesSantanaRegistroTomadorItemNf>(NotasDeServicoTomadorItemNf);
            this.SaveLines<DesSantanaRegistroTomador>(TomadoresServico);
            // Resets each child to ecsNoData, the same state SetDataBaseMode applies, once both
            // lists have been saved.
            NotasDeServicoTomadorItemNf.ForEach(c =>
            {
                c.StateRecord = Obberel.DI.eState.ecsNoData;
            });
            TomadoresServico.ForEach(c =>
            {
                c.StateRecord = Obberel.DI.eState.ecsNoData;
            });

        }

        /// <summary>
        /// Replaces both lists with what DBTaxOne.GetAll returns for this Id and each child type's
        /// NotaId column name, so Id must already be set. For tomador rows the column passed is
        /// EscrituracaoId, because that is the value FieldsName.NotaId holds.
        /// </summary>
        public void PreencherLinhas()
        {
            this.NotasDeServicoTomadorItemNf = DBTaxOne.GetAll<DesSantanaRegistroTomadorItemNf>(Id, DesSantanaRegistroTomadorItemNf.FieldsName.NotaId).ToList();
            this.TomadoresServico = DBTaxOne.GetAll<DesSantanaRegistroTomador>(Id, DesSantanaRegistroTomador.FieldsName.NotaId).ToList();


        }
        /// <summary>
        /// Sets this row and each child currently in the lists to ecsNoData. Children added to the
        /// lists afterwards keep whatever state they already had.
        /// </summary>
        public void SetDataBaseMode()
        {
            StateRecord = Obberel.DI.eState.ecsNoData;
            NotasDeServicoTomadorItemNf.ForEach(c =>
            {
                c.StateRecord = Obberel.DI.eState.ecsNoData;
            });
            TomadoresServico.ForEach(c =>
            {
                c.StateRecord = Obberel.DI.eState.ecsNoData;
            });
        }
        #endregion
    }
}
