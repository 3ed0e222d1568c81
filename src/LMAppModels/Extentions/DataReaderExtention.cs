/*
 * Maps the current row of a SQLite data reader onto an object resolved from a Unity container,
 * setting each public property whose name matches a column. Values are converted by property type:
 * strings as they are, integers narrowed to int, text parsed to DateTime, integers turned into one
 * of the project's enum types, and other values to bool. Database nulls become null, except on
 * DateTime properties, which get the current time. Properties with no matching column, or of a
 * type not handled here, keep the resolved instance's starting value.
 */
using LMAppModels.Models;
using System;
using System.Data.SQLite;
using System.Linq;
using System.Reflection;
using Unity;

namespace LMAppModels.Extentions
{
    /// <summary>
    /// DbDataReader変換
    /// </summary>
    public static class DataReaderExtention
    {
        /// <summary>
        /// DataReader相互変換
        /// SQLiteDataReaderに格納されているデータを指定したObjectに変換する
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="reader"></param>
        /// <param name="container"></param>
        /// <returns></returns>
        public static T DataReaderConverter<T>(this SQLiteDataReader reader , IUnityContainer container)
        {
            // The target comes from the container, so its injected dependencies and constructor
            // defaults are in place before matching columns overwrite properties.
            T cls = container.Resolve<T>();

            // Enumerable.Range を使った for 文
            var columnNames = Enumerable.Range(0, reader?.FieldCount ?? 0)
                             .Select(reader.GetName)
                             .ToList();
            foreach (var ps in cls.GetType().GetProperties())
            {
                // columnNames 内にプロパティがあるかどうかをチェックする
                if (columnNames.Contains(ps.Name))
                {
                    //値が格納されていたらコピー
                    if (!System.DBNull.Value.Equals(reader[ps.Name]))
                    {
                        // Dispatch is on the declared property type. Only the types below are
                        // assigned, so a property of, for example, long or double with a matching
                        // column is skipped.
                        if (ps.PropertyType == typeof(string))
                        {
                            ps.SetValue(cls, reader[ps.Name]);
                        }
                        else if (ps.PropertyType == typeof(int) || ps.PropertyType == typeof(int?))
                        {
                            // SQLite hands INTEGER columns back as long, so a stored 42 arrives as
                            // 42L and is cast down to int.
                            if (reader[ps.Name] is long)
                            {
                                ps.SetValue(cls, (int)(long)reader[ps.Name]);
                            }
                            else
                            {
                                // Any other boxed value here must already be an int, or the
                                // unboxing cast throws InvalidCastException.
                                ps.SetValue(cls, (int)reader[ps.Name]);
                            }
                        }
                        else if (ps.PropertyType == typeof(DateTime))
                        {
                            // The value is turned into text and parsed with the current culture;
                            // text that does not parse leaves the property unchanged.
                            if (DateTime.TryParse(reader[ps.Name].ToString(), out DateTime result))
                            {
                                ps.SetValue(cls, result);
                            }
                        }
                        else if (ps.PropertyType == typeof(GameType))
                        {
                            // Enum.ToObject turns the stored integer into the enum value with that
                            // number; it does so even if no named member has that value.
                            ps.SetValue(cls, (GameType)Enum.ToObject(typeof(GameType), reader[ps.Name]));
                        }
                        else if (ps.PropertyType == typeof(BlockNameType))
                        {
                            ps.SetValue(cls, (BlockNameType)Enum.ToObject(typeof(BlockNameType), reader[ps.Name]));
                        }
                        else if (ps.PropertyType == typeof(Ptn2UseType))
                        {
                            ps.SetValue(cls, (Ptn2UseType)Enum.ToObject(typeof(Ptn2UseType), reader[ps.Name]));
                        }
                        else if (ps.PropertyType == typeof(UseClassType))
                        {
                            ps.SetValue(cls, (UseClassType)Enum.ToObject(typeof(UseClassType), reader[ps.Name]));
                        }
                        else if (ps.PropertyType == typeof(RankingType))
                        {
                            ps.SetValue(cls, (RankingType)Enum.ToObject(typeof(RankingType), reader[ps.Name]));
                        }
                        else if (ps.PropertyType == typeof(PlayoffType))
                        {
                            ps.SetValue(cls, (PlayoffType)Enum.ToObject(typeof(PlayoffType), reader[ps.Name]));
                        }
                        else if (ps.PropertyType == typeof(SetsuUseFlagType))
                        {
                            ps.SetValue(cls, (SetsuUseFlagType)Enum.ToObject(typeof(SetsuUseFlagType), reader[ps.Name]));
                        }
                        else if (ps.PropertyType == typeof(PlayoffTarget))
                        {
                            ps.SetValue(cls, (PlayoffTarget)Enum.ToObject(typeof(PlayoffTarget), reader[ps.Name]));
                        }
                        else if (ps.PropertyType == typeof(StatusType))
                        {
                            ps.SetValue(cls, (StatusType)Enum.ToObject(typeof(StatusType), reader[ps.Name]));
                        }
                        else if (ps.PropertyType == typeof(GameStartType))
                        {
                            ps.SetValue(cls, (GameStartType)Enum.ToObject(typeof(GameStartType), reader[ps.Name]));
                        }
                        else if (ps.PropertyType == typeof(SettingType))
                        {
                            ps.SetValue(cls, (SettingType)Enum.ToObject(typeof(SettingType), reader[ps.Name]));
                        }
                        else if (ps.PropertyType == typeof(ResultType))
                        {
                            ps.SetValue(cls, (ResultType)Enum.ToObject(typeof(ResultType), reader[ps.Name]));
                        }
                        else if (ps.PropertyType == typeof(bool))
                        {
                            // Convert.ToBoolean makes any nonzero number true, so a stored 0 or 1
                            // flag becomes false or true.
                            ps.SetValue(cls, Convert.ToBoolean(reader[ps.Name], System.Globalization.CultureInfo.CurrentCulture));
                        }
                    }
                    else
                    {
                        // DateTime cannot hold null, so a database null gives the current time
                        // instead.
                        if (ps.PropertyType == typeof(DateTime))
                        {
                            ps.SetValue(cls, DateTime.Now);
                        }
                        else
                        {
                            // On a non-nullable value type such as int or bool,
                            // PropertyInfo.SetValue with null stores that type's default value.
                            ps.SetValue(cls, null);
                        }

                    }
                }
            }
            return cls;
        }

    }
}
