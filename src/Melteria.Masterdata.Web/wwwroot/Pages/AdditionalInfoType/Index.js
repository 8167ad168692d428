// The additional info types in #additionalInfoTypesTable, filtered by the seven filters; each row
// is the CreateEditModal row template with the type's fields, to edit, delete, copy and save.
(function () {
    var api = '/api/app/additional-info-type';
    var fields = ['name', 'validationRegex', 'userObligatoriness', 'branchObligatoriness',
        'patientObligatoriness', 'providerObligatoriness', 'registerationObligatoriness'];
    var table = document.getElementById('additionalInfoTypesTable');
    var rowTemplate;

    function filter() {
        var values = { maxResultCount: 1000 };
        fields.forEach(function (field) { values[field] = document.getElementById(field).value; });
        return values;
    }

    function addRow(type, editable, before) {
        var row = rowTemplate.cloneNode(true);
        fields.slice().reverse().forEach(function (field) {
            var filterInput = document.getElementById(field);
            var input = filterInput.cloneNode(true);
            input.removeAttribute('id');
            input.className = 'form-control';
            input.dataset.field = field;
            if (input.tagName === 'SELECT') { input.remove(0); }
            input.value = type[field] === undefined ? (input.tagName === 'SELECT' ? '0' : '') : type[field];
            input.disabled = !editable;
            row.insertCell(0).appendChild(input);
        });
        var inputs = row.querySelectorAll('[data-field]');
        var edit = row.querySelector('#btnedit');
        edit.hidden = !hasEditPermission;
        edit.addEventListener('click', function () { inputs.forEach(function (input) { input.disabled = false; }); });
        row.querySelector('#btnsave').addEventListener('click', function () {
            var record = {};
            inputs.forEach(function (input) {
                record[input.dataset.field] = input.tagName === 'SELECT' ? Number(input.value) : input.value;
            });
            masterData.api(type.id ? api + '/' + type.id : api, type.id ? 'PUT' : 'POST', record).then(load);
        });
        row.querySelector('#btndelete').addEventListener('click', function () {
            if (!type.id) { row.remove(); return; }
            if (confirm('Delete ' + type.name + '?')) { masterData.api(api + '/' + type.id, 'DELETE').then(load); }
        });
        row.querySelector('#btncopy').addEventListener('click', function () {
            var copy = Object.assign({}, type, { id: undefined });
            inputs.forEach(function (input) { copy[input.dataset.field] = input.value; });
            addRow(copy, true, row);
        });
        table.tBodies[0].insertBefore(row, before || null);
    }

    function load() {
        masterData.api(api + '?' + masterData.query(filter())).then(function (result) {
            table.innerHTML = '';
            var head = table.createTHead().insertRow();
            fields.forEach(function (field) {
                head.appendChild(document.createElement('th')).textContent = document.querySelector('label[for="' + field + '"]').textContent;
            });
            table.createTBody();
            result.items.forEach(function (type) { addRow(type, false); });
        });
    }

    document.getElementById('btnSearch').addEventListener('click', load);
    document.getElementById('btnClear').addEventListener('click', function () {
        fields.forEach(function (field) { document.getElementById(field).value = ''; });
        load();
    });
    var create = document.getElementById('btnCreate');
    if (create) {
        create.addEventListener('click', function () { addRow({}, true, table.tBodies[0].rows[0]); });
    }
    fetch('/AdditionalInfoType/CreateEditModal', { credentials: 'same-origin' }).then(function (response) {
        return response.text();
    }).then(function (html) {
        var holder = document.createElement('template');
        holder.innerHTML = html;
        rowTemplate = holder.content.querySelector('tr');
        load();
    });
})();
