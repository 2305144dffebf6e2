/*
 * Plain value record for one window's path, texts, class name, level and parent id.
 */
namespace DorreZo {
    public struct Window{
        public string path;
        public string text;
        public string internal_text;
        public string class_name;
        public int level;
        public int parent_id;
    }
}
