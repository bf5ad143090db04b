/*
 * Reflection helpers and a picture maker shared by the tests. Get and Call walk from the target's
 * own type up through its base types, so a private member declared on a base class is found too.
 * The most derived type that declares the name wins, and a name found nowhere throws
 * MissingFieldException or MissingMethodException. Pictures.Jpeg writes a JPEG of one colour and
 * returns its path so callers can use it inline.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using Xunit;

// WinForms under Mono is driven from one thread at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Reporting.Tests
{
    /// <summary>Reaches the private parts of a form, as its own event handlers do.</summary>
    static class Private
    {
        /// <summary>
        /// Covers instance and static, public and nonpublic members, so one lookup finds the member
        /// whatever its kind.
        /// </summary>
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        public static T Get<T>(object target, string name)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo field = t.GetField(name, Any);
                if (field != null)
                    return (T)field.GetValue(target);
            }
            throw new MissingFieldException(target.GetType().Name, name);
        }

        public static object Call(object target, string name, params object[] args)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                // A lookup by name alone throws AmbiguousMatchException if one type declares
                // several overloads of that name.
                MethodInfo method = t.GetMethod(name, Any);
                if (method != null)
                    return method.Invoke(target, args);
            }
            throw new MissingMethodException(target.GetType().Name, name);
        }
    }

    static class Pictures
    {
        /// <summary>A small JPEG photo of one colour.</summary>
        public static string Jpeg(string path, Color color, int width = 64, int height = 48)
        {
            using (var bitmap = new Bitmap(width, height))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                    g.Clear(color);
                // The file's extension is not checked; the format is always JPEG.
                bitmap.Save(path, ImageFormat.Jpeg);
            }
            return path;
        }
    }
}
