using System;
using System.Collections.Generic;
using Microsoft.Data.Sqlite;

namespace JallaVan.Application.Core
{
    public static class Banco
    {
        /// <summary>
        /// Runs the command and gives each row as its column names and values.
        /// </summary>
        public static List<Dictionary<string, object>> Linhas(this SqliteCommand command)
        {
            var linhas = new List<Dictionary<string, object>>();
            command.Connection.Open();
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    var linha = new Dictionary<string, object>();
                    for (var i = 0; i < reader.FieldCount; i++)
                        linha[reader.GetName(i)] = reader.IsDBNull(i) ? null : reader.GetValue(i);
                    linhas.Add(linha);
                }
            }
            return linhas;
        }
    }
}
