namespace Tornevel.Domain.Model.Input
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// Объект защиты
    /// </summary>
    [DataContract]
    public class Facility : NamedObject
    {
        public Facility()
            : base("Новый объект")
        {
            this.Conditions = new FacilityConditions();
            this.Installations = new List<Installation>();
        }

        [DataMember]
        public FacilityConditions Conditions { get; set; }

        /// <summary>
        /// Установки в порядке их следования
        /// </summary>
        [DataMember]
        public List<Installation> Installations { get; private set; }

        public void AddInstallation(Installation installation)
        {
            this.Installations.Add(installation);
        }

        public void DeleteInstallation(Installation installation)
        {
            this.Installations.Remove(installation);
        }

        /// <summary>
        /// Заменяет установку новой на том же месте
        /// </summary>
        public void ReplaceInstallation(Installation oldInstallation, Installation newInstallation)
        {
            this.Installations[this.Installations.IndexOf(oldInstallation)] = newInstallation;
        }

        /// <summary>
        /// Переносит установку на заданную позицию
        /// </summary>
        public void ReplaceInstallationPosition(Installation installation, int index)
        {
            this.Installations.Remove(installation);
            this.Installations.Insert(index, installation);
        }

        /// <summary>
        /// Создает централизованную установку из помещений модульной
        /// </summary>
        public CentralizedInstallation ConvertInstallation(ModularInstallation installation)
        {
            var result = new CentralizedInstallation(this);
            foreach (Room room in installation.Rooms)
            {
                room.Installation = result;
                result.Rooms.Add(room);
            }

            return result;
        }

        /// <summary>
        /// Переносит помещение в другую установку; опустевшая установка удаляется
        /// </summary>
        public void MoveRoom(Room room, Installation target)
        {
            this.DetachRoom(room);
            room.Installation = target;
            target.Rooms.Add(room);
        }

        /// <summary>
        /// Выносит помещение в новую модульную установку
        /// </summary>
        public ModularInstallation ExtractRoom(Room room)
        {
            var installation = new ModularInstallation(this);
            this.MoveRoom(room, installation);
            this.AddInstallation(installation);
            return installation;
        }

        /// <summary>
        /// Создает модульную установку с новым помещением
        /// </summary>
        public Room CreateRoomWithModularInstallation()
        {
            var installation = new ModularInstallation(this);
            this.AddInstallation(installation);
            return installation.CreateRoom();
        }

        /// <summary>
        /// Сбрасывает тип модуля у всех установок
        /// </summary>
        public void ResetModuleType()
        {
            foreach (Installation installation in this.Installations)
            {
                installation.ModuleType = null;
            }
        }

        private void DetachRoom(Room room)
        {
            Installation source = room.Installation;
            source.DeleteRoom(room);
            if (source.Rooms.Count == 0)
            {
                this.DeleteInstallation(source);
            }
        }
    }
}
