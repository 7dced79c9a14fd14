/*
 * Maps one row of the DemonstracaoDasMutacoesDoPatrimonio table to typed properties and keeps a
 * list of DemonstracaoDasMutacoesDoPatrimonioRelacionado rows in step with it through TableAdapter
 * events. After an add or an update, the same handler stamps each related row with this row's Id
 * and saves the list with SaveLines. After a remove, each related row is removed, and after a
 * select the list is reloaded from DBGaldeZa by that Id. Saving and removing act only on the rows
 * currently in memory. ObterColunasParaExcel separately gives a static column-name-to-label map.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using Obberel.DI;
using Obberel.DI.B1;
using Obberel.DI.B1.Communication;

namespace GaldeZa.DI.BACEN.Dominio
{
    /// <summary>
    /// Column names come from FieldsName and labels from FieldsDescription, and each property reads
    /// and writes one TableAdapterField.
    /// </summary>
    public class DemonstracaoDasMutacoesDoPatrimonio : TableAdapter
    {
        /// <summary>
        /// Passes the table name to the base and subscribes the handlers. OnAfterUpdate reuses the
        /// add handler, so related rows are restamped and saved after both an add and an update.
        /// </summary>
        public DemonstracaoDasMutacoesDoPatrimonio() : base(Definition.TableName, false)
        {
            OnAfterAdd += new TableAdapterEventHandler(DemonstracaoDasMutacoesDoPatrimonio_OnAfterAdd);
            OnAfterUpdate += new TableAdapterEventHandler(DemonstracaoDasMutacoesDoPatrimonio_OnAfterAdd);
            OnAfterRemove += new TableAdapterEventHandler(DemonstracaoDasMutacoesDoPatrimonio_OnAfterRemove);
            OnAfterSelect += new TableAdapterEventHandler(DemonstracaoDasMutacoesDoPatrimonio_OnAfterSelect);
        }

        /// <summary>
        /// Hands the given instance to CopyBy. It subscribes no event handlers, so an object built
        /// here does not save, remove or reload its related rows through those events. Unlike the
        /// parameterless constructor, it also does not pass Definition.TableName to the base.
        /// </summary>
        public DemonstracaoDasMutacoesDoPatrimonio(DemonstracaoDasMutacoesDoPatrimonio demostracaoDasMutacoesDoPatrimonio)
        {
            CopyBy(demostracaoDasMutacoesDoPatrimonio);
        }

        /// <summary>
        /// Holds the table name given to the base constructor.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "DemonstracaoDasMutacoesDoPatrimonio";
        }
        
        /// <summary>
        /// Column names used to build the fields below and as keys in ObterColunasParaExcel, so
        /// renaming one here changes both.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string BacenApuracaoId = "BacenApuracaoId";
            public static readonly string DMPValorDtBase1 = "DMPValorDtBase1";
            public static readonly string DMPValorDtBase1Apresentado = "DMPValorDtBase1Apresentado";
            public static readonly string Ordem = "Ordem";
            public static readonly string CodigoConta = "CodigoConta";
            public static readonly string DescricaoConta = "DescricaoConta";
            public static readonly string Nivel = "Nivel";
            public static readonly string ContaPai = "ContaPai";
            public static readonly string TipoConta = "TipoConta";
            public static readonly string NaturezaConta = "NaturezaConta";
            public static readonly string IdNotas = "IdNotas";
            public static readonly string Notas = "Notas";
            public static readonly string ContasContabil = "ContasContabil";

        }

        /// <summary>
        /// Display labels paired one-to-one with FieldsName. DMPValorDtBase1 reuses its column name
        /// as its label.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string BacenApuracaoId = "Nº Apuração";
            public static readonly string DMPValorDtBase1 = "DMPValorDtBase1";
            public static readonly string DMPValorDtBase1Apresentado = "DMPValorDtBase1 Apresentado";
            public static readonly string Ordem = "Ordem";
            public static readonly string CodigoConta = "Código Conta";
            public static readonly string DescricaoConta = "Descrição Conta";
            public static readonly string Nivel = "Nível";
            public static readonly string ContaPai = "Conta Pai";
            public static readonly string TipoConta = "Tipo Conta";
            public static readonly string NaturezaConta = "Natureza Conta";
            public static readonly string IdNotas = "ID Notas";
            public static readonly string Notas = "Notas";
            public static readonly string ContasContabil = "Conta Contábil";
        }

        #region Campos
        
        /// <summary>
        /// Id is the only field here built with the DbType, 11, 0, true, true overload; every other
        /// field uses a shorter overload.
        /// </summary>
        TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);

        TableAdapterField _BacenApuracaoId = new TableAdapterField(FieldsName.BacenApuracaoId, FieldsDescription.BacenApuracaoId, DbType.Int32);


        TableAdapterField _DMPValorDtBase1 = new TableAdapterField(FieldsName.DMPValorDtBase1, FieldsDescription.DMPValorDtBase1, DbType.Decimal);

        TableAdapterField _DMPValorDtBase1Apresentado = new TableAdapterField(FieldsName.DMPValorDtBase1Apresentado, FieldsDescription.DMPValorDtBase1Apresentado, DbType.Decimal);


        TableAdapterField _Ordem = new TableAdapterField(FieldsName.Ordem, FieldsDescription.Ordem, DbType.Int32);

        /// <summary>
        /// Fields built with a number instead of a DbType are exactly the ones whose properties
        /// read back through GetString.
        /// </summary>
        TableAdapterField _CodigoConta = new TableAdapterField(FieldsName.CodigoConta, FieldsDescription.CodigoConta, 20);

        TableAdapterField _DescricaoConta = new TableAdapterField(FieldsName.DescricaoConta, FieldsDescription.DescricaoConta, 100);

        TableAdapterField _Nivel = new TableAdapterField(FieldsName.Nivel, FieldsDescription.Nivel, DbType.Int32);

        TableAdapterField _ContaPai = new TableAdapterField(FieldsName.ContaPai, FieldsDescription.ContaPai, 20);

        TableAdapterField _TipoConta = new TableAdapterField(FieldsName.TipoConta, FieldsDescription.TipoConta, 2);

        TableAdapterField _NaturezaConta = new TableAdapterField(FieldsName.NaturezaConta, FieldsDescription.NaturezaConta, DbType.Int32);

        TableAdapterField _Notas = new TableAdapterField(FieldsName.Notas, FieldsDescription.Notas, 100);

        TableAdapterField _IdNotas = new TableAdapterField(FieldsName.IdNotas, FieldsDescription.IdNotas, 10);

        TableAdapterField _ContasContabil = new TableAdapterField(FieldsName.ContasContabil, FieldsDescription.ContasContabil, 4000);

        #endregion

        /// <summary>
        /// Starts as an empty list so the handlers can call ForEach before anything is loaded.
        /// Assigning null would make those handlers throw NullReferenceException.
        /// </summary>
        public List<DemonstracaoDasMutacoesDoPatrimonioRelacionado> DemonstracoesDasMutacoesDosPatrimoniosRelacionados {get; set;} = new List<DemonstracaoDasMutacoesDoPatrimonioRelacionado>();


        #region Propriedades
        
        /// <summary>
        /// Each property is a typed view over its field: the getter converts with GetInt32,
        /// GetDecimal or GetString, and the setter stores the value in Value.
        /// </summary>
        public int Id
        {
            get{return _Id.GetInt32();}
            set{ _Id.Value = value;}
        }

        public int BacenApuracaoId
        {
            get{return _BacenApuracaoId.GetInt32();}
            set{ _BacenApuracaoId.Value = value;}
        }

        public decimal DMPValorDtBase1
        {
            get{return _DMPValorDtBase1.GetDecimal();}
            set{ _DMPValorDtBase1.Value = value;}
        }

        public decimal DMPValorDtBase1Apresentado
        {
            get{return _DMPValorDtBase1Apresentado.GetDecimal();}
            set{ _DMPValorDtBase1Apresentado.Value = value;}
        }

        public int Ordem
        {
            get{return _Ordem.GetInt32();}
            set{ _Ordem.Value = value;}
        }

        public string CodigoConta
        {
            get{return _CodigoConta.GetString();}
            set{ _CodigoConta.Value = value;}
        }

        public string DescricaoConta
        {
            get{return _DescricaoConta.GetString();}
            set{ _DescricaoConta.Value = value;}
        }

        public int Nivel
        {
            get{return _Nivel.GetInt32();}
            set{ _Nivel.Value = value;}
        }

        public string ContaPai
        {
            get{return _ContaPai.GetString();}
            set{ _ContaPai.Value = value;}
        }

        public string TipoConta
        {
            get{return _TipoConta.GetString();}
            set{ _TipoConta.Value = value;}
        }

        public int NaturezaConta
        {
            get{return _NaturezaConta.GetInt32();}
            set{ _NaturezaConta.Value = value;}
        }

        public string IdNotas
        {
            get{return _IdNotas.GetString();}
            set{ _IdNotas.Value = value;}
        }

        public string Notas
        {
            get{return _Notas.GetString();}
            set{ _Notas.Value = value;}
        }

        public string ContasContabil
        {
            get{return _ContasContabil.GetString();}
            set{ _ContasContabil.Value = value;}
        }

        #endregion
        /// <summary>
        /// Runs after both add and update. This Id is copied into each related row's
        /// DemonstracaoDasMutacoesDoPatrimonioId before SaveLines, so the saved rows carry it. With
        /// an empty list, nothing is stamped and SaveLines receives an empty list.
        /// </summary>
        void DemonstracaoDasMutacoesDoPatrimonio_OnAfterAdd(object sender, TableAdapterEventArgs e)
        {
            DemonstracoesDasMutacoesDosPatrimoniosRelacionados.ForEach(c =>
            {
                c.DemonstracaoDasMutacoesDoPatrimonioId = this.Id;
            });
            this.SaveLines(DemonstracoesDasMutacoesDosPatrimoniosRelacionados);
            // After the save, each related row is set to eState.Update, so a later save of the
            // same objects sees them in that state instead of the one they had before.
            DemonstracoesDasMutacoesDosPatrimoniosRelacionados.ForEach(c =>
            {
                c.StateRecord = eState.Update;
            });
        }

        /// <summary>
        /// Calls Remove on each related row held in the list. Table rows that were never loaded
        /// into the list are not touched by this handler.
        /// </summary>
        void DemonstracaoDasMutacoesDoPatrimonio_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            DemonstracoesDasMutacoesDosPatrimoniosRelacionados.ForEach(c =>
            {
                c.Remove();
            });
        }

        /// <summary>
        /// Reloads the related list after a select so it matches the row just read.
        /// </summary>
        void DemonstracaoDasMutacoesDoPatrimonio_OnAfterSelect(object sender, TableAdapterEventArgs e)
        {
            PreencherLinhas();
        }
        /// <summary>
        /// Replaces the list with a new one from DBGaldeZa.GetAll, which receives this Id and the
        /// related type's DemonstracaoDasMutacoesDoPatrimonioId column name. Unsaved edits in the
        /// previous list are dropped along with it.
        /// </summary>
        public void PreencherLinhas()
        {
            DemonstracoesDasMutacoesDosPatrimoniosRelacionados = DBGaldeZa.GetAll<DemonstracaoDasMutacoesDoPatrimonioRelacionado>(Id, DemonstracaoDasMutacoesDoPatrimonioRelacionado.FieldsName.DemonstracaoDasMutacoesDoPatrimonioId).ToList();
        }

        /// <summary>
        /// Builds a new map on each call. Besides this type's columns, it lists DMPDtBase2 to
        /// DMPDtBase5 and DMPValorDtBase2 to DMPValorDtBase5, which have no field here and use
        /// their names as labels. Id and BacenApuracaoId are left out. The initializer calls Add,
        /// so a repeated key would throw ArgumentException at run time.
        /// </summary>
        public static Dictionary<string, string> ObterColunasParaExcel()
        {
            return new Dictionary<string, string>
            {   
                {FieldsName.DMPValorDtBase1, FieldsDescription.DMPValorDtBase1},
                {FieldsName.DMPValorDtBase1Apresentado, FieldsDescription.DMPValorDtBase1Apresentado},
                {"DMPDtBase2", "DMPDtBase2"},
                {"DMPValorDtBase2", "DMPValorDtBase2"},
                {"DMPDtBase3", "DMPDtBase3"},
                {"DMPValorDtBase3", "DMPValorDtBase3"},
                {"DMPDtBase4", "DMPDtBase4"},
                {"DMPValorDtBase4", "DMPValorDtBase4"},
                {"DMPDtBase5", "DMPDtBase5"},
                {"DMPValorDtBase5", "DMPValorDtBase5"},
                {FieldsName.Ordem, FieldsDescription.Ordem},
                {FieldsName.CodigoConta, FieldsDescription.CodigoConta},
                {FieldsName.DescricaoConta, FieldsDescription.DescricaoConta},
                {FieldsName.Nivel, FieldsDescription.Nivel},
                {FieldsName.TipoConta, FieldsDescription.TipoConta},
                {FieldsName.NaturezaConta, FieldsDescription.NaturezaConta},
                {FieldsName.ContaPai, FieldsDescription.ContaPai},
                {FieldsName.IdNotas, FieldsDescription.IdNotas},
                {FieldsName.Notas, FieldsDescription.Notas},
                {FieldsName.ContasContabil, FieldsDescription.ContasContabil}
            };
        }
    }
}
