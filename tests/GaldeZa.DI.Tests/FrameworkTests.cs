/*
 * Tests the shared Connection singleton and the table-adapter helpers: a list extension that sets
 * each record's state, a name prefix built from user, machine and a number, and the SQL Server
 * CREATE command built from field definitions. Each instance saves the global ConnectionParameter
 * when built and Dispose restores it, so a test that switches dialects does not affect others in
 * the "Connection" collection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Obberel.DI;
using Obberel.DI.SqlDialects;
using Xunit;

namespace GaldeZa.DI.Tests
{
    [Collection("Connection")]
    public class FrameworkTests : IDisposable
    {
        /// <summary>
        /// Read when the test class instance is built, before the test body can change it.
        /// </summary>
        private readonly ConnectionParameter m_Anterior = Connection.Instance.ConnectionParameter;

        public void Dispose() => Connection.Instance.ConnectionParameter = m_Anterior;

        private class Linha : TableAdapter
        {
            public readonly TableAdapterField m_Id = new TableAdapterField("Id", "Id", DbType.Int32, 11, 0, primaryKey: true, notNull: true);
            /// <summary>
            /// The default "X" is given, but DefaultOnCreate false makes the test expect
            /// DefaultValue to be null.
            /// </summary>
            public readonly TableAdapterField m_Codigo = new TableAdapterField("Codigo", "Código", DbType.String, 10, "X", requiredField: true, DefaultOnCreate: false);
            public readonly TableAdapterField m_Valor = new TableAdapterField("Valor", DbType: DbType.Decimal, Precision: 17, Scale: 2);

            public Linha() : base("Linha") { }
        }

        [Fact]
        public void SetState_marca_cada_registro_da_lista_e_avisa_a_mudanca()
        {
            var lida = new Linha { StateRecord = eState.eDatabase };
            var nova = new Linha();
            var avisos = new List<eState>();
            // The handler is attached only to lida, so nova's change adds nothing to avisos.
            lida.OnChangeState += (s, e) => avisos.Add(lida.StateRecord);

            new List<Linha> { lida, nova }.SetState(eState.Removed);

            Assert.Equal(eState.eRemove, lida.StateRecord);
            Assert.Equal(eState.eRemove, nova.StateRecord);
            Assert.Equal(eState.eRemove, Assert.Single(avisos));
        }

        [Fact]
        public void Prefixo_do_computador_junta_usuario_maquina_e_estabelecimento()
        {
            // For 7 this expects "<user>-<machine>-7".
            Assert.Equal(Environment.UserName + "-" + Environment.MachineName + "-7", 7.PrefixoComUsuarioEMaquina());
            Assert.NotEqual(7.PrefixoComUsuarioEMaquina(), 8.PrefixoComUsuarioEMaquina());
        }

        [Fact]
        public void Campos_obrigatorios_sao_criados_not_null_e_sem_padrao_quando_DefaultOnCreate_e_falso()
        {
            // The generator below is obtained after this assignment, so it builds SQL Server
            // syntax.
            Connection.Instance.ConnectionParameter = new ConnectionParameter { DbServerType = DbServerType.SqlServer2008, Database = "SBO_TaxOne" };
            var linha = new Linha();
            var sql = SqlDialectFactory.Generator.GetCreateCommand(linha).Item1;

            Assert.Contains("[Codigo] NVARCHAR(10) NOT NULL", sql);
            Assert.Contains("[Valor] DECIMAL(17, 2) NULL", sql);
            Assert.Null(linha.m_Codigo.DefaultValue);
            // The lowercase "valor" still returns the "Valor" field, so the lookup ignores case.
            Assert.Same(linha.m_Valor, linha.GetTableField("valor"));
        }
    }
}
