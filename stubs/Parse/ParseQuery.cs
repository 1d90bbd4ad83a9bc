// Stand-in for the Parse SDK's query: every object of a class, or one by its id (the task faults
// when the server has no object with that id).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Parse
{
	public class ParseQuery
	{
		readonly string className;

		internal ParseQuery(string className)
		{
			this.className = className;
		}

		public ParseTask<IEnumerable<ParseObject>> FindAsync()
		{
			return new ParseTask<IEnumerable<ParseObject>>(ParseObject.ReadAll(className), null);
		}

		public ParseTask<ParseObject> GetAsync(string objectId)
		{
			ParseObject found = ParseObject.ReadAll(className).FirstOrDefault(o => o.ObjectId == objectId);
			if (found == null) return new ParseTask<ParseObject>(null, new KeyNotFoundException("no " + className + " object " + objectId));
			return new ParseTask<ParseObject>(found, null);
		}
	}
}
