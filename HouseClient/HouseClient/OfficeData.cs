/*
 * Holds an office listing's type, property grade and base services, whose list starts empty.
 */
using System.Collections.Generic;

namespace HouseClient
{
    public class OfficeData
    {
        public string Type;
        public string PropertyGrade;
        public List<string> BaseService = new List<string>();
    }
}
