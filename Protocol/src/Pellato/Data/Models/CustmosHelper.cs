/*
 * Checks for and converts the locally stored customs dictionaries. The Exists methods look for the
 * code file and the class file under Const.CustomsPath. The Convert methods copy breed lists, item
 * by item into new objects, between the DCBreed dictionaries of a CustomsDicModel and the
 * CustomsBreed dictionaries of CustomsScode and CustomsClass. Reading back fills one dictionary of
 * an existing model and returns that same model, so both files can be loaded into one model in
 * either order.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Communication.DataModels;
using Pellato.Data.Help;
using Protocol.Models;

namespace Pellato.Data.Models
{
    /// <summary>
    /// 海关字典的本地存储形式与 CustomsDicModel 之间的转换
    /// </summary>
    public class CustmosHelper
    {
        public static bool IsCustomsScodeExists()
        {
            return File.Exists(Path.Combine(Const.CustomsPath, Const.CustomsScode));
        }

        public static bool IsCustomsClassExists()
        {
            return File.Exists(Path.Combine(Const.CustomsPath, Const.CustomsClass));
        }

        public static CustomsScode ConvertToCustomsBreeds(CustomsDicModel model)
        {
            return new CustomsScode { dicDCBreed = ToBreeds(model.dicDCBreed) };
        }

        public static CustomsClass ConvertToCustomsClass(CustomsDicModel model)
        {
            return new CustomsClass { dicDCBreedClass = ToBreeds(model.dicDCBreedClass) };
        }

        public static CustomsDicModel ConvertToCustomsDicModel(CustomsDicModel model, CustomsScode source)
        {
            // Only dicDCBreed is replaced; dicDCBreedClass keeps whatever the model already held.
            model.dicDCBreed = ToDCBreeds(source.dicDCBreed);
            return model;
        }

        public static CustomsDicModel ConvertToCustomsDicModel(CustomsDicModel model, CustomsClass source)
        {
            model.dicDCBreedClass = ToDCBreeds(source.dicDCBreedClass);
            return model;
        }

        static Dictionary<string, List<CustomsBreed>> ToBreeds(Dictionary<string, List<DCBreed>> source)
        {
            // A missing dictionary stays null. A null list inside a dictionary makes Select throw
            // ArgumentNullException.
            if (source == null) return null;
            // Keys are reused as they are. Only BreedCode, BreedName, Priority and HSCode carry
            // over to each new item.
            return source.ToDictionary(p => p.Key, p => p.Value.Select(b => new CustomsBreed { BreedCode = b.BreedCode, BreedName = b.BreedName, Priority = b.Priority, HSCode = b.HSCode }).ToList());
        }

        static Dictionary<string, List<DCBreed>> ToDCBreeds(Dictionary<string, List<CustomsBreed>> source)
        {
            if (source == null) return null;
            return source.ToDictionary(p => p.Key, p => p.Value.Select(b => new DCBreed { BreedCode = b.BreedCode, BreedName = b.BreedName, Priority = b.Priority, HSCode = b.HSCode }).ToList());
        }
    }
}
