// Stand-in for the EntityFramework6.Npgsql package (not served here): turns the EF6 command trees
// that this program produces into PostgreSQL. Every relational node becomes its own
// SELECT over "(child) AS var"; every value, constants included, goes as a parameter.
using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Linq;

namespace Npgsql
{
    internal class SqlGenerator
    {
        private readonly NpgsqlCommand command = new NpgsqlCommand();

        public static NpgsqlCommand Generate(DbCommandTree tree)
        {
            var generator = new SqlGenerator();
            foreach (var parameter in tree.Parameters)
            {
                generator.AddParameter(parameter.Key, parameter.Value, null);
            }
            generator.command.CommandText = generator.Statement(tree);
            return generator.command;
        }

        private string Statement(DbCommandTree tree)
        {
            var query = tree as DbQueryCommandTree;
            if (query != null)
            {
                return Relation(query.Query);
            }
            var insert = tree as DbInsertCommandTree;
            if (insert != null)
            {
                var clauses = insert.SetClauses.Cast<DbSetClause>().ToList();
                return "INSERT INTO " + From(insert.Target) +
                    " (" + string.Join(", ", clauses.Select(c => Quote(((DbPropertyExpression)c.Property).Property.Name))) +
                    ") VALUES (" + string.Join(", ", clauses.Select(c => Scalar(c.Value))) + ")" + Returning(insert.Returning);
            }
            var update = tree as DbUpdateCommandTree;
            if (update != null)
            {
                return "UPDATE " + From(update.Target) + " SET " +
                    string.Join(", ", update.SetClauses.Cast<DbSetClause>().Select(c => Quote(((DbPropertyExpression)c.Property).Property.Name) + " = " + Scalar(c.Value))) +
                    " WHERE " + Scalar(update.Predicate);
            }
            var delete = tree as DbDeleteCommandTree;
            if (delete != null)
            {
                return "DELETE FROM " + From(delete.Target) + " WHERE " + Scalar(delete.Predicate);
            }
            throw new NotSupportedException("Command tree " + tree.GetType().Name);
        }

        private string Returning(DbExpression returning)
        {
            return returning == null ? "" : " RETURNING " + SelectList(returning);
        }

        private string Relation(DbExpression e)
        {
            var filter = e as DbFilterExpression;
            if (filter != null)
            {
                return Select(filter.Input) + " WHERE " + Scalar(filter.Predicate);
            }
            var project = e as DbProjectExpression;
            if (project != null)
            {
                return "SELECT " + SelectList(project.Projection) + " FROM " + From(project.Input);
            }
            var skip = e as DbSkipExpression;
            if (skip != null)
            {
                return Select(skip.Input) + OrderBy(skip.SortOrder) + " OFFSET " + Scalar(skip.Count);
            }
            var limit = e as DbLimitExpression;
            if (limit != null)
            {
                string inner = Relation(limit.Argument);
                if (!(limit.Argument is DbSkipExpression))
                {
                    inner = "SELECT " + Columns(Element(limit), "limit") + " FROM (" + inner + ") AS " + Quote("limit");
                }
                return inner + " LIMIT " + Scalar(limit.Limit);
            }
            var group = e as DbGroupByExpression;
            if (group != null)
            {
                var columns = ((RowType)Element(group).EdmType).Properties;
                var items = group.Keys.Select(Scalar)
                    .Concat(group.Aggregates.Select(Aggregate))
                    .Select((sql, i) => sql + " AS " + Quote(columns[i].Name));
                string from = Source(group.Input.Expression) + " AS " + Quote(group.Input.VariableName);
                return "SELECT " + string.Join(", ", items) + " FROM " + from +
                    (group.Keys.Count == 0 ? "" : " GROUP BY " + string.Join(", ", group.Keys.Select(Scalar)));
            }
            // Sort, join, distinct, union, apply and the other query nodes throw
            // NotSupportedException in this stub; the real Npgsql generator translates them.
            throw new NotSupportedException("Query node " + e.ExpressionKind);
        }

        private string Select(DbExpressionBinding input)
        {
            return "SELECT " + Columns(input.VariableType, input.VariableName) + " FROM " + From(input);
        }

        private string From(DbExpressionBinding input)
        {
            return Source(input.Expression) + " AS " + Quote(input.VariableName);
        }

        private string Source(DbExpression e)
        {
            var scan = e as DbScanExpression;
            return scan != null ? Table(scan) : "(" + Relation(e) + ")";
        }

        private static TypeUsage Element(DbExpression relation)
        {
            return ((CollectionType)relation.ResultType.EdmType).TypeUsage;
        }

        private static string Columns(TypeUsage row, string variable)
        {
            return string.Join(", ", ((StructuralType)row.EdmType).Members.OfType<EdmProperty>().Select(p => Quote(variable) + "." + Quote(p.Name)));
        }

        private string OrderBy(IList<DbSortClause> keys)
        {
            return " ORDER BY " + string.Join(", ", keys.Select(k => Scalar(k.Expression) + (k.Ascending ? " ASC" : " DESC")));
        }

        private string SelectList(DbExpression projection)
        {
            var row = (DbNewInstanceExpression)projection;
            var columns = ((RowType)row.ResultType.EdmType).Properties;
            return string.Join(", ", row.Arguments.Select((a, i) => Scalar(a) + " AS " + Quote(columns[i].Name)));
        }

        private string Aggregate(DbAggregate aggregate)
        {
            var function = (DbFunctionAggregate)aggregate;
            return function.Function.Name.ToUpperInvariant() + "(" + Scalar(function.Arguments[0]) + ")";
        }

        private string Scalar(DbExpression e)
        {
            // Only =, <, > and >= are handled among the comparisons; NotEquals, LessThanOrEquals,
            // arithmetic, LIKE, CASE and the other kinds throw here, while the real generator
            // turns them into SQL.
            switch (e.ExpressionKind)
            {
                case DbExpressionKind.Constant:
                    string name = "c" + command.Parameters.Count;
                    AddParameter(name, e.ResultType, ((DbConstantExpression)e).Value);
                    return "@" + name;
                case DbExpressionKind.Null:
                    return "CAST(NULL AS " + TypeName(e.ResultType) + ")";
                case DbExpressionKind.ParameterReference:
                    return "@" + ((DbParameterReferenceExpression)e).ParameterName;
                case DbExpressionKind.Property:
                    var property = (DbPropertyExpression)e;
                    var instance = property.Instance as DbVariableReferenceExpression;
                    if (instance == null)
                    {
                        throw new NotSupportedException("Property of " + property.Instance.ExpressionKind);
                    }
                    return Quote(instance.VariableName) + "." + Quote(property.Property.Name);
                case DbExpressionKind.Equals: return Binary(e, "=");
                case DbExpressionKind.LessThan: return Binary(e, "<");
                case DbExpressionKind.GreaterThan: return Binary(e, ">");
                case DbExpressionKind.GreaterThanOrEquals: return Binary(e, ">=");
                case DbExpressionKind.And: return Binary(e, "AND");
                case DbExpressionKind.Or: return Binary(e, "OR");
                case DbExpressionKind.Not:
                    return "(NOT " + Scalar(((DbNotExpression)e).Argument) + ")";
                case DbExpressionKind.IsNull:
                    return "(" + Scalar(((DbIsNullExpression)e).Argument) + " IS NULL)";
                case DbExpressionKind.Cast:
                    return "CAST(" + Scalar(((DbCastExpression)e).Argument) + " AS " + TypeName(e.ResultType) + ")";
                case DbExpressionKind.Function:
                    var function = (DbFunctionExpression)e;
                    // IndexOf is the only function translated here; every other canonical
                    // function, such as the string, date and math ones the real provider supports,
                    // throws NotSupportedException.
                    if (function.Function.NamespaceName == "Edm" && function.Function.Name == "IndexOf")
                    {
                        // Edm.IndexOf(target, text) is 1-based, 0 when absent, as strpos(text, target).
                        return "strpos(" + Scalar(function.Arguments[1]) + ", " + Scalar(function.Arguments[0]) + ")";
                    }
                    throw new NotSupportedException("Function " + function.Function.FullName);
                default:
                    throw new NotSupportedException("Expression " + e.ExpressionKind);
            }
        }

        private string Binary(DbExpression e, string op)
        {
            var binary = (DbBinaryExpression)e;
            return "(" + Scalar(binary.Left) + " " + op + " " + Scalar(binary.Right) + ")";
        }

        private void AddParameter(string name, TypeUsage type, object value)
        {
            var parameter = command.CreateParameter();
            parameter.ParameterName = name;
            parameter.DbType = NpgsqlProviderManifest.DbTypeOf(((PrimitiveType)type.EdmType).PrimitiveTypeKind);
            parameter.Value = value ?? DBNull.Value;
            command.Parameters.Add(parameter);
        }

        private static string TypeName(TypeUsage type)
        {
            return NpgsqlProviderManifest.StoreTypeName(((PrimitiveType)type.EdmType).PrimitiveTypeKind);
        }

        private static string Table(DbScanExpression scan)
        {
            MetadataProperty table;
            bool named = scan.Target.MetadataProperties.TryGetValue("Table", false, out table) && table.Value != null;
            return Quote(named ? (string)table.Value : scan.Target.Name);
        }

        private static string Quote(string name)
        {
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }
    }
}
