/*
 * Recommends a module type for an agent and mass by scoring every compatible module type with
 * volume up to 100. Solve first builds one item per candidate: its nominal fill ratio, the mass
 * including per-module gas remains, the module count and the resulting load coefficient. It then
 * scores each item and keeps the best. RecommendedModuleType stays null until Solve has run, and
 * also after it when no candidate passes the volume filter.
 */
using Tornevel.Domain.Model.Input;
using Tornevel.Domain.Model.Output;
using Tornevel.Domain.References;
using System;
using System.Linq;

namespace Tornevel.MassCalculator.Kernel
{
    public class ModuleTypeSolver
    {
        private FireFightingAgent agent;
        private double essentialMassKilos;
        private double pipeWasteMassKilos;
        private double k1;
        private double gasRemains;
        private ModuleTypeSolverItem[] items;
        private ModuleType moduleType;

        public ModuleTypeSolver(
            FireFightingAgent agent, double essentialMass, double pipeWasteMass,
            double k1, double gasRemains)
        {
            this.agent = agent;
            this.essentialMassKilos = essentialMass;
            this.pipeWasteMassKilos = pipeWasteMass;
            this.k1 = k1;
            this.gasRemains = gasRemains;
        }

        public ModuleType RecommendedModuleType { get { return moduleType; } }

        public void Solve()
        {
            ModuleType[] availableModuleTypes
                = ReferenceEnvironment.Instance.ReferenceDirectory.FillRatioReference.
                    GetCompatibleModules(this.agent).ToArray();
            availableModuleTypes = ExcludeLargeVolume(availableModuleTypes);

            items = new ModuleTypeSolverItem[availableModuleTypes.Count()];

            for (int i = 0; i < availableModuleTypes.Count(); i++)
            {
                items[i] = new ModuleTypeSolverItem();
                items[i].ModuleType = availableModuleTypes[i];
                items[i].NominalLoadCoefficient
                    = ReferenceEnvironment.Instance.ReferenceDirectory.FillRatioReference.GetFillRatio(
                        agent, items[i].ModuleType);
                // The mass adds gasRemains for each module needed to hold the essential mass
                // alone, plus pipe waste, all scaled by k1.
                items[i].CalculatedMass = CalculateMass(
                    items[i], Math.Floor(items[i].ModuleType.Volume * items[i].NominalLoadCoefficient));
                items[i].ModulesCount = CalculateModulesCount(
                    items[i].CalculatedMass, items[i].ModuleType.Volume, items[i].NominalLoadCoefficient);
                items[i].LoadCoefficient = CalculateLoadCoefficient(
                    items[i].CalculatedMass, items[i].ModulesCount, items[i].ModuleType.Volume);
            }

            double maxWeightedMassValue = Double.MinValue;

            for (int i = 0; i < availableModuleTypes.Count(); i++)
            {
                int maxModulesCount = items.Max((item) => item.ModulesCount);
                double normalizedModulesCount = Normalize(maxModulesCount, items[i].ModulesCount);
                double maxLoadCoefficient = items.Max((item) => item.LoadCoefficient);
                double normalizedLoadCoefficient = Normalize(maxLoadCoefficient, items[i].LoadCoefficient);
                // Both terms are normalized so that fewer modules and a lower load coefficient
                // score higher, with the load term at a quarter weight. Module counts of 2 and 4
                // give 0.5 and 0 for the module term.
                double weightedMassValue = normalizedModulesCount + normalizedLoadCoefficient / 4;

                // The strict comparison keeps the earlier candidate on a tie.
                if (weightedMassValue > maxWeightedMassValue)
                {
                    maxWeightedMassValue = weightedMassValue;
                    moduleType = items[i].ModuleType;
                }
            }
        }

        /// <summary>
        /// Rounds up: mass 130 in volume 80 at fill 0.9 holds 72 per module, and 130/72 ≈ 1.81
        /// gives 2 modules.
        /// </summary>
        private static int CalculateModulesCount(double mass, int moduleVolume, double fillRatio)
        {
            return Convert.ToInt32(Math.Ceiling(mass / (moduleVolume * fillRatio)));
        }

        private ModuleType[] ExcludeLargeVolume(ModuleType[] availableModuleTypes)
        {
            // Candidates above volume 100 are never scored or recommended.
            return availableModuleTypes.Where(mt => mt.Volume <= 100).ToArray();
        }

        private double CalculateMass(ModuleTypeSolverItem item, double nominalLoad)
        {
            var mc = CalculateModulesCount(essentialMassKilos, item.ModuleType.Volume, item.NominalLoadCoefficient);

            // With pipe waste 0, as the installation calculator passes it, the mass depends only
            // on essential mass, gas remains and k1.
            return k1 * (essentialMassKilos + pipeWasteMassKilos + gasRemains * mc);
        }

        private double CalculateMass(double nominalLoad)
        {
            var mc = CalculateModulesCount(essentialMassKilos, moduleType.Volume, nominalLoad);

            return k1 * (essentialMassKilos + pipeWasteMassKilos + gasRemains * mc);
        }

        private int CalculateModulesCount(double nominalLoad, double calculatedMass)
        {
            return Convert.ToInt32(Math.Ceiling(calculatedMass / nominalLoad));
        }
        
        /// <summary>
        /// Rounds the per-module mass up before dividing by volume: 130 over 2 modules is 65, and
        /// 65/80 gives 0.8125.
        /// </summary>
        private double CalculateLoadCoefficient(double mass, int count, int volume)
        {
            return Math.Ceiling(mass / count) / volume;
        }

        /// <summary>
        /// Gives 0 for the maximum and approaches 1 as the value nears zero, so smaller values
        /// score higher.
        /// </summary>
        private double Normalize(double maxValue, double value)
        {
            return (maxValue - value) / maxValue ;
        }
    }

    /// <summary>
    /// Working record for one candidate module type during Solve.
    /// </summary>
    public class ModuleTypeSolverItem
    {
        public ModuleType ModuleType { get; set; }
        public double NominalLoadCoefficient { get; set; }
        public double CalculatedMass { get; set; }
        public int ModulesCount { get; set; }
        public double LoadCoefficient { get; set; }
    }
}
