namespace Tornevel.Domain.Model.Output
{
    public class ProductionMassParameters
    {
        public double EssentialMassKilos { get; set; }

        public double CalculatedMassKilos { get; set; }

        public int ModulesCount { get; set; }

        public double CalculatedModuleLoadKilos { get; set; }

        public double RoundedModuleLoadKilos { get; set; }

        public double NominalModuleLoadCoefficient { get; set; }

        public double TotalPipeWasteMassKilos { get; set; }

        public double CalculatedModuleLoadCoefficient { get; set; }

        public double TotalMassKilos { get; set; }
    }
}
