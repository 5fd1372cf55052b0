/*
 * Builds a small pool of unique racer names and hands them out without repeats. Initialize pairs
 * each of the six first parts with a random second part, and removes each used second part, so the
 * six names never share one. GetFreeName removes a random name from the pool and returns it. After
 * six calls the pool is empty, and a seventh call indexes an empty list and throws.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Game {
    public class PlayerNamesManager {
        private List<string> _createdNames;
        private List<string> _namesFirstPart;
        private List<string> _namesSecondPart;

        public void Initialize() {
            _namesFirstPart = new List<string>{"Outstanding ", "Cool ", "Master ", "Mega", "Sunny", "Slow"};
            _namesSecondPart = new List<string>{"Joe ", "Ivan ", "Homer ", "Tuco", "Destroyer", "Mind"};
            _createdNames = new List<string>();

            foreach (var name in _namesFirstPart) {
                var rnd = UnityEngine.Random.Range(0, _namesSecondPart.Count);
                // Spacing lives in the parts themselves: "Cool " + "Joe " gives "Cool Joe ", and
                // "Mega" + "Tuco" gives "MegaTuco".
                _createdNames.Add(name + _namesSecondPart[rnd]);
                _namesSecondPart.RemoveAt(rnd);
            }
        }

        public string GetFreeName() {
            var rnd = Random.Range(0, _createdNames.Count);
            var name = _createdNames[rnd];
            _createdNames.RemoveAt(rnd);
            return name;
        }
    }
}
