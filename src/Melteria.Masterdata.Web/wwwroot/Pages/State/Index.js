// The country's states in #statesTable, filtered by name, with the actions the user is granted.
(function () {
    var countryId = document.getElementById('countryId').value;
    var countryName = document.getElementById('countryName').value;
    var nameFilter = document.getElementById('name');
    var table = document.getElementById('statesTable');

    function filter() {
        return { countryId: countryId, name: nameFilter.value, maxResultCount: 1000 };
    }

    function openDialog(id) {
        masterData.openDialog('/State/CreateEditModal?' + masterData.query({ id: id, countryId: countryId, countryName: countryName }), load);
    }

    function actions(state) {
        var cell = document.createElement('span');
        if (hasEditPermission) {
            cell.appendChild(masterData.button('Edit', function () { openDialog(state.id); }));
        }
        if (hasDeletePermission) {
            cell.appendChild(masterData.button('Delete', function () {
                if (confirm('Delete ' + state.name + '?')) {
                    masterData.api('/api/app/state/' + state.id, 'DELETE').then(load);
                }
            }));
        }
        if (hasManagePermission) {
            var cities = document.createElement('a');
            cities.className = 'btn btn-link';
            cities.textContent = 'Cities';
            cities.href = '/City?' + masterData.query({ countryId: countryId, countryName: countryName, stateId: state.id, stateName: state.name });
            cell.appendChild(cities);
        }
        return cell;
    }

    function load() {
        masterData.api('/api/app/state?' + masterData.query(filter())).then(function (result) {
            masterData.fillTable(table, [
                { title: document.querySelector('label[for="name"]').textContent, render: function (state) { return state.name; } },
                { title: '', render: actions }
            ], result.items);
        });
    }

    document.getElementById('btnSearch').addEventListener('click', load);
    document.getElementById('btnClear').addEventListener('click', function () {
        nameFilter.value = '';
        load();
    });
    var create = document.getElementById('btnCreate');
    if (create) {
        create.addEventListener('click', function () { openDialog(); });
    }
    var exportButton = document.getElementById('export');
    if (exportButton) {
        exportButton.addEventListener('click', function () {
            window.location = '/api/app/state/export?' + masterData.query(filter());
        });
    }
    load();
})();
