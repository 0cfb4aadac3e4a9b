// TriLib replacement: not the TriLib library. Reads a Wavefront OBJ text and the MTL files it names.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

namespace TriLib
{
    internal class ObjGroup
    {
        private readonly Dictionary<int, int> _local = new Dictionary<int, int>();

        public string Name;
        public string MaterialName;
        public readonly List<Vector3> Vertices = new List<Vector3>();
        public readonly List<int> Triangles = new List<int>();

        /// <summary>
        /// Takes "v", "v/vt", "v//vn" or "v/vt/vn", 1-based or negative (counted back from the last
        /// vertex read), and gives the index in this group's own vertex list.
        /// </summary>
        public int Index(List<Vector3> positions, string corner)
        {
            var number = int.Parse(corner.Split('/')[0], CultureInfo.InvariantCulture);
            var position = number < 0 ? positions.Count + number : number - 1;
            if (!_local.TryGetValue(position, out var local))
            {
                _local[position] = local = Vertices.Count;
                Vertices.Add(positions[position]);
            }
            return local;
        }
    }

    internal class MtlDefinition
    {
        public Color? Diffuse;
        public float? Alpha;
        public string DiffuseTexture;
    }

    internal class ObjModel
    {
        public readonly List<ObjGroup> Groups = new List<ObjGroup>();
        public readonly Dictionary<string, MtlDefinition> Materials = new Dictionary<string, MtlDefinition>();

        /// <summary>
        /// "o" and "g" start a group; faces are split into triangles as a fan. The material set by
        /// "usemtl" carries over to the groups that follow.
        /// </summary>
        public static ObjModel Parse(string text, string basePath)
        {
            var model = new ObjModel();
            var positions = new List<Vector3>();
            var group = new ObjGroup { Name = "default", MaterialName = "Default" };
            model.Groups.Add(group);
            foreach (var (parts, rest) in Lines(text))
            {
                switch (parts[0])
                {
                    case "v":
                        positions.Add(new Vector3(Number(parts[1]), Number(parts[2]), Number(parts[3])));
                        break;
                    case "o":
                    case "g":
                        group = new ObjGroup { Name = rest, MaterialName = group.MaterialName };
                        model.Groups.Add(group);
                        break;
                    case "usemtl":
                        group.MaterialName = rest;
                        break;
                    case "mtllib":
                        model.ReadMtl(Path.Combine(basePath, rest), basePath);
                        break;
                    case "f":
                        var corners = parts.Skip(1).Select(c => group.Index(positions, c)).ToArray();
                        for (var i = 1; i + 1 < corners.Length; i++)
                            group.Triangles.AddRange(new[] { corners[0], corners[i], corners[i + 1] });
                        break;
                }
            }
            return model;
        }

        private void ReadMtl(string file, string basePath)
        {
            if (!File.Exists(file))
                return;
            MtlDefinition current = null;
            foreach (var (parts, rest) in Lines(File.ReadAllText(file)))
            {
                switch (parts[0])
                {
                    case "newmtl":
                        Materials[rest] = current = new MtlDefinition();
                        break;
                    case "Kd":
                        current.Diffuse = new Color(Number(parts[1]), Number(parts[2]), Number(parts[3]));
                        break;
                    case "d":
                        current.Alpha = Number(parts[1]);
                        break;
                    case "map_Kd":
                        var texture = Path.Combine(basePath, rest);
                        current.DiffuseTexture = File.Exists(texture) ? texture : null;
                        break;
                }
            }
        }

        /// <summary>
        /// Each line that is neither blank nor a comment, split into words, with the text after the
        /// first word.
        /// </summary>
        private static IEnumerable<(string[] Parts, string Text)> Lines(string text) =>
            from line in text.Split('\n').Select(l => l.Trim())
            where line.Length > 0 && !line.StartsWith("#")
            let parts = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries)
            select (parts, line.Substring(parts[0].Length).Trim());

        private static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);
    }
}
