/*
 * Maps a provider's service-note header and owns two child collections: the note's item lines and
 * DesSantanaRegistroPrestador rows, each linked back through NotaId. PreencherLinhas loads both
 * lists from DBGaldeZa by this note's Id. After the note is added or updated, an event handler
 * stamps the current Id into every child, saves both lists through SaveLines, and marks the
 * children as database records. After the note is removed, another handler removes every child
 * currently held in the lists. So children must be loaded or added to the lists before the parent
 * is saved or removed if they are to follow it.
 */
namespace GaldeZa.DI.DES.DES_Santana_SP.Dominio.Prestador
{
    using Obberel.DI;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;

    public class DesSantanaRegistroPrestadorNf : TableAdapter
    {
        /// <summary>
        /// This table name is passed to the base TableAdapter by the parameterless constructor,
        /// which the copy constructor also runs.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "DesSantanaRegistroPrestadorNf";
        }

        public struct FieldsName
        {
            /// <summary>
            /// This key column is spelled "ID", while the item table's key is "Id". Any code
            /// building column names by hand must use these constants.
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
            public static readonly string QtdParcelas = "QtdParcelas";
            public static readonly string Cfop = "Cfop";
            public static readonly string CardCodeTomador = "CardCodeTomador";
            public static readonly string DocEntry = "DocEntry";
            public static readonly string ObjType = "ObjType";
        }

        /// <summary>
        /// These are display labels for the columns, paired with FieldsName through the field
        /// declarations below.
        /// </summary>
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
        /// Id is the only field given the extra numeric and boolean arguments. The save handler
        /// reads it to link every child row to this note.
        /// </summary>
        private readonly TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField _EscrituracaoId = new TableAdapterField(FieldsName.EscrituracaoId, FieldsDescription.EscrituracaoId, DbType.Int32);
        private readonly TableAdapterField _TipoRegistro = new TableAdapterField(FieldsName.TipoRegistro, FieldsDescription.TipoRegistro, 255);
        /// <summary>
        /// Referencia is stored as an Int32, so GetInt32 is what the property returns.
        /// </summary>
        private readonly TableAdapterField _Referencia = new TableAdapterField(FieldsName.Referencia, FieldsDescription.Referencia, DbType.Int32);
        /// <summary>
        /// DateTime fields are read back with GetDateTime by their properties.
        /// </summary>
        private readonly TableAdapterField _DataEmissao = new TableAdapterField(FieldsName.DataEmissao, FieldsDescription.DataEmissao, DbType.DateTime);
        private readonly TableAdapterField _LocalPrestacao = new TableAdapterField(FieldsName.LocalPrestacao, FieldsDescription.LocalPrestacao, 255);
        /// <summary>
        /// Money and rate fields are all declared as DbType.Decimal with 18 and 2.
        /// </summary>
        private readonly TableAdapterField _ValorTotalServicos = new TableAdapterField(FieldsName.ValorTotalServicos, FieldsDescription.ValorTotalServicos, DbType.Decimal, 18, 2);
        private readonly TableAdapterField _CodServico = new TableAdapterField(FieldsName.CodServico, FieldsDescription.CodServico, 255);
        private readonly TableAdapterField _AliquotaIssSimples = new TableAdapterField(FieldsName.AliquotaIssSimples, FieldsDescription.AliquotaIssSimples, DbType.Decimal, 18, 2);
        private readonly TableAdapterField _ValorIssRetido = new TableAdapterField(FieldsName.ValorIssRetido, FieldsDescription.ValorIssRetido, DbType.Decimal, 18, 2);
        private readonly TableAdapterField _ValorIRRFRetido = new TableAdapterField(FieldsName.ValorIRRFRetido, FieldsDescription.ValorIRRFRetido, DbType.Decimal, 18, 2);
        private readonly TableAdapterField _ValorPisRetido = new TableAdapterField(FieldsName.ValorPisRetido, FieldsDescription.ValorPisRetido, DbType.Decimal, 18, 2);
        private readonly TableAdapterField _ValorConfinsRetido = new TableAdapterField(FieldsName.ValorConfinsRetido, FieldsDescription.ValorConfinsRetido, DbType.Decimal, 18, 2);
        private readonly TableAdapterField _ValorCsllRetido = new TableAdapterField(FieldsName.ValorCsllRetido, FieldsDescription.ValorCsllRetido, DbType.Decimal, 18, 2);
        private readonly TableAdapterField _ValorInssRetido = new TableAdapterField(FieldsName.ValorInssRetido, FieldsDescription.ValorInssRetido, DbType.Decimal, 18, 2);
        private readonly TableAdapterField _CnpjTomador = new TableAdapterField(FieldsName.CnpjTomador, FieldsDescription.CnpjTomador, 255);
        private readonly TableAdapterField _DataVencimentoFatura = new TableAdapterField(FieldsName.DataVencimentoFatura, FieldsDescription.DataVencimentoFatura, DbType.DateTime);
        private readonly TableAdapterField _InstrucoesPagamento = new TableAdapterField(FieldsName.InstrucoesPagamento, FieldsDescription.InstrucoesPagamento, 255);
        private readonly TableAdapterField _ValorDeducaoBase = new TableAdapterField(FieldsName.ValorDeducaoBase, FieldsDescription.ValorDeducaoBase, DbType.Decimal, 18, 2);
        /// <summary>
        /// CodigoDeVencimento is an Int32 column, while CodServico and Cfop are stored as text
        /// through the 255-length form.
        /// </summary>
        private readonly TableAdapterField _CodigoDeVencimento = new TableAdapterField(FieldsName.CodigoDeVencimento, FieldsDescription.CodigoDeVencimento, DbType.Int32);
        private readonly TableAdapterField _CardCodeTomador = new TableAdapterField(FieldsName.CardCodeTomador, FieldsDescription.CardCodeTomador, 255);
        private readonly TableAdapterField _Cfop = new TableAdapterField(FieldsName.Cfop, FieldsDescription.Cfop, 255);
        private readonly TableAdapterField _DocEntry = new TableAdapterField(FieldsName.DocEntry, FieldsDescription.DocEntry, DbType.Int32);
        private readonly TableAdapterField _ObjType = new TableAdapterField(FieldsName.ObjType, FieldsDescription.ObjType, DbType.Int32);
        /// <summary>
        /// The child item lines start as an empty list, so the save and remove handlers run with
        /// nothing to do until lines are added or PreencherLinhas fills them. The list is public,
        /// and PreencherLinhas replaces it with a new list instance.
        /// </summary>
        public List<DesSantanaRegistroPrestadorItemNf> NotasDeServicoPrestadoresItemNf = new List<DesSantanaRegistroPrestadorItemNf>();
        /// <summary>
        /// The child DesSantanaRegistroPrestador rows follow the same life cycle as the item lines:
        /// linked by NotaId, saved after the parent, and removed with it.
        /// </summary>
        public List<DesSantanaRegistroPrestador> PrestadoresServico = new List<DesSantanaRegistroPrestador>();

        /// <summary>
        /// TableAdapter para a tabela Nota de Serviço Prestador</summary>
        public DesSantanaRegistroPrestadorNf() : base(Definition.TableName, false)
        {
            // Add and update share one handler, so children are re-linked and saved whether the
            // note is new or already stored.
            OnAfterAdd += DesSantanaSpItemPrestador_Apuracao_OnAfterSave;
            OnAfterUpdate += DesSantanaSpItemPrestador_Apuracao_OnAfterSave;
            // Removal goes through a separate handler that deletes the children instead of saving
            // them.
            OnAfterRemove += DesSantanaSpItemPrestador_Apuracao_OnAfterRemove;
        }

        /// <summary>
        /// Cria uma instância de TableAdapter copiando os atributos de outro registro.</summary>
        /// <param name="RegistroNF">Objeto com os atributos a serem copiados.</param>
        public DesSantanaRegistroPrestadorNf(DesSantanaRegistroPrestadorNf RegistroNF) : this()
        {
            // Chaining to this() subscribes the save and remove handlers before CopyBy runs, so a
            // copy cascades to its children like any new instance. The child lists of the copy
            // start empty; only what CopyBy copies is shared.
            CopyBy(RegistroNF);
        }

        /// <summary>
        /// Runs after this note is removed and calls Remove on each child still held in memory.
        /// Children that are in the database but were never loaded through PreencherLinhas are not
        /// touched, and an empty list means nothing is removed.
        /// </summary>
        private void DesSantanaSpItemPrestador_Apuracao_OnAfterRemove(object sender,
            TableAdapterEventArgs e) // Remove os registros filhos
        {
            NotasDeServicoPrestadoresItemNf.ForEach(c => { c.Remove(); });
            // Item lines are removed first, then the DesSantanaRegistroPrestador rows.
            PrestadoresServico.ForEach(c => { c.Remove(); });
        }

        /// <summary>
        /// Runs after the note has been added or updated, so Id is read after that save has taken
        /// place. The order is fixed: NotaId must be stamped into every child before SaveLines
        /// writes them, and the state change comes only after both lists are saved. For example, a
        /// note with Id 42 and three new item lines gets NotaId 42 on all three before they are
        /// written.
        /// </summary>
        private void DesSantanaSpItemPrestador_Apuracao_OnAfterSave(object sender, TableAdapterEventArgs e)
        {
            // Salva os itens filhos
            NotasDeServicoPrestadoresItemNf.ForEach(c => { c.NotaId = Id; });
            // The DesSantanaRegistroPrestador rows are linked the same way, so they point at this
            // note's current Id.
            PrestadoresServico.ForEach(c => { c.NotaId = Id; });
            // SaveLines is given each list in turn, item lines first and then the provider rows.
            SaveLines(NotasDeServicoPrestadoresItemNf);
            SaveLines(PrestadoresServico);

            //Muda para registro para base de dados, sem ser NEW ou UPDATE
            NotasDeServicoPrestadoresItemNf.ForEach(c => { c.StateRecord = eState.DataBase; });
            // After this step a further save of the parent re-stamps NotaId and passes the
            // children to SaveLines again, now in the DataBase state.
            PrestadoresServico.ForEach(c => { c.StateRecord = eState.DataBase; });
        }


        /// <summary>código interno do registro (getter and setter)</summary>
        public int Id
        {
            // The getter returns this note's key through GetInt32. The save handler and
            // PreencherLinhas both read it to link and find children.
            get { return _Id.GetInt32(); }
            set { _Id.Value = value; }
        }

        /// <summary>Id do escrituracao	(getter and setter)</summary>
        public int EscrituracaoId
        {
            // EscrituracaoId holds a plain Int32 value that nothing else in this class reads.
            get { return _EscrituracaoId.GetInt32(); }
            set { _EscrituracaoId.Value = value; }
        }

        /// <summary>Tipo do registro	(getter and setter)</summary>
        public string TipoRegistro
        {
            get { return _TipoRegistro.GetString(); }
            set { _TipoRegistro.Value = value; }
        }

        /// <summary>Número do documento fiscal	(getter and setter)</summary>
        public int Referencia
        {
            get { return _Referencia.GetInt32(); }
            set { _Referencia.Value = value; }
        }

        /// <summary>Data de emissão	(getter and setter)</summary>
        public DateTime DataEmissao
        {
            // GetDateTime converts the stored value to a DateTime for the caller.
            get { return _DataEmissao.GetDateTime(); }
            set { _DataEmissao.Value = value; }
        }

        /// <summary>Local da prestação do serviço	(getter and setter)</summary>
        public string LocalPrestacao
        {
            get { return _LocalPrestacao.GetString(); }
            set { _LocalPrestacao.Value = value; }
        }

        /// <summary>Valor total dos serviços	(getter and setter)</summary>
        public decimal ValorTotalServicos
        {
            // The service total is read back through GetDecimal. No code here derives it from the
            // item lines.
            get { return _ValorTotalServicos.GetDecimal(); }
            set { _ValorTotalServicos.Value = value; }
        }

        /// <summary>Código da lista de serviço	(getter and setter)</summary>
        public string CodServico
        {
            get { return _CodServico.GetString(); }
            set { _CodServico.Value = value; }
        }

        /// <summary>Alíquota ISS - Simples Nacional	(getter and setter)</summary>
        public decimal AliquotaIssSimples
        {
            get { return _AliquotaIssSimples.GetDecimal(); }
            set { _AliquotaIssSimples.Value = value; }
        }

        /// <summary>Valor do ISS retido	(getter and setter)</summary>
        public decimal ValorIssRetido
        {
            get { return _ValorIssRetido.GetDecimal(); }
            set { _ValorIssRetido.Value = value; }
        }

        /// <summary>Valor do IRRF retido	(getter and setter)</summary>
        public decimal ValorIRRFRetido
        {
            get { return _ValorIRRFRetido.GetDecimal(); }
            set { _ValorIRRFRetido.Value = value; }
        }

        /// <summary>Valor do PIS retido	(getter and setter)</summary>
        public decimal ValorPisRetido
        {
            get { return _ValorPisRetido.GetDecimal(); }
            set { _ValorPisRetido.Value = value; }
        }

        /// <summary>Valor COFINS retido	(getter and setter)</summary>
        public decimal ValorConfinsRetido
        {
            get { return _ValorConfinsRetido.GetDecimal(); }
            set { _ValorConfinsRetido.Value = value; }
        }

        /// <summary>Valor do CSLL retido	(getter and setter)</summary>
        public decimal ValorCsllRetido
        {
            get { return _ValorCsllRetido.GetDecimal(); }
            set { _ValorCsllRetido.Value = value; }
        }

        /// <summary>Valor do INSS retido	(getter and setter)</summary>
        public decimal ValorInssRetido
        {
            get { return _ValorInssRetido.GetDecimal(); }
            set { _ValorInssRetido.Value = value; }
        }

        /// <summary>CNPJ do tomador de serviços	(getter and setter)</summary>
        public string CnpjTomador
        {
            get { return _CnpjTomador.GetString(); }
            set { _CnpjTomador.Value = value; }
        }

        /// <summary>Data do vencimento da fatura	(getter and setter)</summary>
        public DateTime DataVencimentoFatura
        {
            get { return _DataVencimentoFatura.GetDateTime(); }
            set { _DataVencimentoFatura.Value = value; }
        }

        /// <summary>Instruções de pagamento	(getter and setter)</summary>
        public string InstrucoesPagamento
        {
            get { return _InstrucoesPagamento.GetString(); }
            set { _InstrucoesPagamento.Value = value; }
        }

        /// <summary>Valor da dedução da base de cálculo	(getter and setter)</summary>
        public decimal ValorDeducaoBase
        {
            get { return _ValorDeducaoBase.GetDecimal(); }
            set { _ValorDeducaoBase.Value = value; }
        }

        /// <summary>Código do vencimento da nota	(getter and setter)</summary>
        public int CodigoDeVencimento
        {
            // The getter returns the stored due-date code through GetInt32.
            get { return _CodigoDeVencimento.GetInt32(); }
            set { _CodigoDeVencimento.Value = value; }
        }

        /// <summary>Cfop	(getter and setter)</summary>
        public string Cfop
        {
            get { return _Cfop.GetString(); }
            set { _Cfop.Value = value; }
        }

        /// <summary>Código do cliente	(getter and setter)</summary>
        public string CardCodeTomador
        {
            get { return _CardCodeTomador.GetString(); }
            set { _CardCodeTomador.Value = value; }
        }

        /// <summary>Número do documento	(getter and setter)</summary>
        public int DocEntry
        {
            get { return _DocEntry.GetInt32(); }
            set { _DocEntry.Value = value; }
        }

        /// <summary>Tipo do documento	(getter and setter)</summary>
        public int ObjType
        {
            get { return _ObjType.GetInt32(); }
            set { _ObjType.Value = value; }
        }

        /// <summary>
        /// Loads both child lists from DBGaldeZa, matching each table's NotaId column against this
        /// note's current Id, so Id must already be set. Each list is replaced, not merged, so any
        /// unsaved children added before this call are dropped from the note.
        /// </summary>
        public void PreencherLinhas()
        {
            NotasDeServicoPrestadoresItemNf = DBGaldeZa.GetAll<DesSantanaRegistroPrestadorItemNf>(Id, DesSantanaRegistroPrestadorItemNf.FieldsName.NotaId).ToList();
            // The DesSantanaRegistroPrestador rows are fetched with that class's own
            // FieldsName.NotaId, so both lookups use each table's own column key.
            PrestadoresServico = DBGaldeZa.GetAll<DesSantanaRegistroPrestador>(Id, DesSantanaRegistroPrestador.FieldsName.NotaId).ToList();
        }

        /// <summary>
        /// Altera o registro pai e seus filhos para o modo como se estivessem no banco de dados,
        /// e não como NEW ou UPDATE; só altera o estado da entidade base.
        /// </summary>
        public void SetDataBaseMode()
        {
            // Only the in-memory state is changed. Nothing is written, so the note and every child
            // currently in the lists count as stored records from here on.
            StateRecord = eState.DataBase;
            NotasDeServicoPrestadoresItemNf.ForEach(c => { c.StateRecord = eState.DataBase; });
            PrestadoresServico.ForEach(c => { c.StateRecord = eState.DataBase; });
        }
    }
}
